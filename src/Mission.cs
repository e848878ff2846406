using System.Collections.Generic;

/// <summary>
/// One mission: unlock 1 open, 0 locked, -1 coming soon; its waves in order.
/// </summary>
public class Mission
{
    public int unlock;
    public List<Wave> waves = new List<Wave>();
}
