/*
 * A mount: holds the two skills of its MountList row.
 */
using UnityEngine;
using GameCommon;

public class MountBehaviour : MonoBehaviour
{
    public MountData.eMountSkillType SkillOne;
    public MountData.eMountSkillType SkillTwo;
}
