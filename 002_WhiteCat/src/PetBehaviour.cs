/*
 * A pet that follows the player: SetFollow gives the player, the pet's offset behind it and the
 * pet's turn from the player's heading; every frame the pet keeps that place. A pet whose skill
 * is MakeMasterRevive can bring its master back once a run.
 */
using UnityEngine;
using GameCommon;

public class PetBehaviour : MonoBehaviour
{
    public PetSkillType SkillType;

    private PlayerBehaviour _owner;
    private Vector3 _offset;
    private float _angle;
    private bool _revived = false;

    public void SetFollow(PlayerBehaviour owner, Vector3 offset, float angle)
    {
        _owner = owner;
        _offset = offset;
        _angle = angle;
        Follow();
    }

    void LateUpdate()
    {
        Follow();
    }

    private void Follow()
    {
        if (_owner == null)
            return;
        Transform target = _owner.transform;
        transform.position = target.position + target.rotation * _offset;
        transform.rotation = target.rotation * Quaternion.Euler(0f, _angle, 0f);
    }

    /// <summary>
    /// 能否让主人复活(每局一次)
    /// </summary>
    public bool isCanRevive()
    {
        if (SkillType != PetSkillType.MakeMasterRevive || _revived)
            return false;
        _revived = true;
        return true;
    }
}
