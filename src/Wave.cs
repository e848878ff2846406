using System.Collections.Generic;

/// <summary>
/// One wave: nameUnit[i] is an index into WaveController.enemys, numberUnit[i] how many of it.
/// </summary>
public class Wave
{
    public List<int> nameUnit = new List<int>();
    public List<int> numberUnit = new List<int>();
    public int totalkill;
}
