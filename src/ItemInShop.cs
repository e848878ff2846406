using System.Collections.Generic;

/// <summary>
/// One shop row. The stat lists hold min and max, or nothing.
/// </summary>
public class ItemInShop
{
    public string name;
    public int type;
    public int rare;
    public int indexSprite;
    public int levelunlock;
    public int coinprice;
    public int diamondprice;
    public float speed;
    public List<int> damages = new List<int>();
    public List<int> hps = new List<int>();
    public List<int> crithits = new List<int>();
    public List<int> critrates = new List<int>();
}
