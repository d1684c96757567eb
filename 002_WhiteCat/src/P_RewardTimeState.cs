/// <summary>
/// 奖励关骑乘飞行:角色被冻结,由本状态向前移动
/// </summary>
public class P_RewardTimeState : P_TravelTimeState
{
    public P_RewardTimeState(long id)
        : base(id)
    {
        // Flies at 10 units a second, half the travel state's 20.
        speed = 10f;
    }
}
