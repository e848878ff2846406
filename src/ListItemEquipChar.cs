using System.Collections.Generic;

/// <summary>
/// One character's equipment: slot 0 weapon, 1 armor, 2 necklace.
/// </summary>
public class ListItemEquipChar
{
    public List<Item> itemSelectedChar = new List<Item>();
}
