using System;

/// <summary>
/// Unity saves public x and y with the scene.
/// </summary>
[Serializable()]
public class tile_class
{
    public int x;
    public int y;

    public tile_class()
    {
    }

    public tile_class(int x1, int y1)
    {
        x = x1;
        y = y1;
    }

    /// <summary>
    /// Back to (0, 0), as after the empty constructor.
    /// </summary>
    public virtual void reset()
    {
        x = 0;
        y = 0;
    }
}
