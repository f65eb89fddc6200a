/*
 * Skill class whose constructor sets no skill data, id or owner.
 */
using UnityEngine;
using QuariRix.Config;
public class KickFireBall : BaseSkill
{
    public KickFireBall()
    {

    }


}
