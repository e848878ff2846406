/*
 * Holds the shop's items in a list that starts empty rather than null.
 */
using System.Collections.Generic;

public class AllItemInShop
{
    public List<ItemInShop> alliteminShops = new List<ItemInShop>();
}
