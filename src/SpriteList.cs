using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpriteList
{
    public List<Sprite> itemSprite;
}
