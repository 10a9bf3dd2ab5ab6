/*
 * Flies a projectile in a straight line to one target and applies that target's hit result when it
 * lands. Init places and rotates the projectile, stores the attack data and the completion
 * callback, and enters Flying. Each FixedUpdate moves it 0.2 × MultiplyingPower units toward the
 * target. Once the squared distance drops below 0.02, about 0.14 units, it snaps onto the target.
 * It then applies the target's HP change, the attacker's lifesteal and bounce damage, and plays
 * the hurt or dodge animation. Completing runs the callback and then returns the object to
 * WarPool, or destroys it when no pool exists.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public enum State
    {
        Flying,
        Complete,
    }

    private Vector3 _targetPos;
    private Vector3 _dirNormal;
    private State _state;
    private AtkData _atkData;
    private System.Action _completeAction;
    private AtkData.TargetData _targetData;

    [Tooltip("速率倍数,1为基准")]
    public float MultiplyingPower = 1;

    public void Init(Vector2 tarPos, Vector2 selfPos, AtkData atkData, AtkData.TargetData tarData, System.Action completeAction)
    {
        _targetPos = tarPos;
        transform.position = selfPos;

        // Both positions come from 2D vectors with z of 0, so the direction lies in the XY plane.
        _dirNormal = (_targetPos - transform.position).normalized;
        // Example: a target straight below gives the direction (0,-1); atan2 is -90°, which the
        // next line turns into 270°.
        float angle = Mathf.Atan2(_dirNormal.y, _dirNormal.x) * 180.0f / Mathf.PI;
        if (angle < 0) angle = 360 + angle;
        transform.eulerAngles = new Vector3(0, 0, angle);

        _targetData = tarData;
        _atkData = atkData;
        _completeAction = completeAction;
        SwitchState(State.Flying);
    }

    private void FixedUpdate()
    {
        // After completion the projectile may remain pooled, so later fixed steps must do nothing.
        if (_state == State.Complete) return;
        //
        float dis = Vector2.SqrMagnitude(transform.position - _targetPos);
        // Squared distance avoids a square root. Example: 1 unit at power 1 takes five steps to
        // arrive, and the sixth step applies the hit.
        if (dis >= 0.02)
        {
            transform.position = Vector3.MoveTowards(transform.position, _targetPos, MultiplyingPower * 0.2f);
        }
        else
        {
            // Snaps exactly onto the target so that the final position does not depend on the step
            // size.
            transform.position = _targetPos;
            //
            if (_targetData.LifeChange != 0)
            {
                _targetData.Target.HpChange(_targetData.LifeChange);
                _targetData.Target.PlayFloatingHpEffect(_targetData.LifeChange);
            }
            //
            if (_atkData.AtkSuckBloodValue > 0)
            {
                _atkData.AtkGeneral.HpChange((int)_atkData.AtkSuckBloodValue);
                _atkData.AtkGeneral.PlayFloatingHpEffect((int)_atkData.AtkSuckBloodValue);
            }
            //
            if (_targetData.DfsBounceDamage > 0)
            {
                _atkData.AtkGeneral.HpChange(-(int)_targetData.DfsBounceDamage);
                _atkData.AtkGeneral.PlayFloatingHpEffect(-(int)_targetData.DfsBounceDamage);
            }
            //
            if (_targetData.IsDodge == false
                && _atkData.AtkGeneral.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic)
            {
                _targetData.Target.PlayHurtAction(_targetData.IsCritical, _targetData.SkillTemplate);
            }
            else if (_targetData.IsDodge)
            {
                _targetData.Target.PlayDodgeAction();
            }
            //
            SwitchState(State.Complete);
        }
    }

    private void SwitchState(State state)
    {
        _state = state;
        switch (state)
        {
            case State.Flying:
                break;
            case State.Complete:
                // The callback runs before the object is despawned, while the projectile's state
                // is still intact.
                if (_completeAction != null)
                {
                    _completeAction();
                }
                if (Kernel<WarPool>.Instance() != null)
                {
                    Kernel<WarPool>.Instance().DespawnObj(transform);
                }
                else
                {
                    Destroy(gameObject);
                }
                break;
        }
    }
}
