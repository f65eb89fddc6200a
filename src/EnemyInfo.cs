/*
 * Plain data pairing an enemy's EnemyID with its Health value.
 */
using UnityEngine;
using QuariRix;

public class EnemyInfo
{
    public int EnemyID;
    public float Health;
}
