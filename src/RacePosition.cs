/*
 * Wraps a single list of AI cars, which the constructor creates empty.
 */
using System.Collections.Generic;

public class RacePosition
{
    public List<AIMain> listAiCar;

    public RacePosition()
    {
        listAiCar = new List<AIMain>();

        listAiCar.Clear();
    }
}
