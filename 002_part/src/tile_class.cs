using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

/// <summary>
/// Unity saves public x and y with the scene; the private flag is not kept.
/// </summary>
[Serializable()]
public class tile_class : System.Object
{
    public int x;
    public int y;
    private bool _ranDuplicatedConstructor;

    public tile_class()
    {
        if (_ranDuplicatedConstructor)
            return;
        _ranDuplicatedConstructor = true;
    }

    public tile_class(int x1, int y2)
    {
        if (_ranDuplicatedConstructor)
        {
        }
        else
            _ranDuplicatedConstructor = true;

        x = x1;
        y = y2;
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
