/*
 * Item type with no members of its own; its behaviour comes from BaseItem.
 */
using UnityEngine;
using GFramework;
using RalraLia;

using UnityEngine.UI;
using DG.Tweening;

public class GiftFromPlane : BaseItem 
{
}
