using System;

using System.ComponentModel;

namespace GameCommon
{
    /// <summary>
    /// 音效枚举
    /// </summary>
    [Serializable]
    public enum SoundID
    {
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0,
        /// <summary>
        /// 吃金币
        /// </summary>
        [Description("吃金币")]
        EatCoin = 1,
        /// <summary>
        /// 吃银币
        /// </summary>
        [Description("吃银币")]
        EatSilverCoin = 2,
        /// <summary>
        /// 吃铜币
        /// </summary>
        [Description("吃铜币")]
        EatCopperCoin = 3,
        /// <summary>
        /// 吃道具
        /// </summary>
        [Description("吃道具")]
        EatItem = 4,
        /// <summary>
        /// 踩怪
        /// </summary>
        [Description("踩怪")]
        TreadMonster = 5,
        /// <summary>
        /// 布丁
        /// </summary>
        [Description("布丁")]
        Pudding = 6,
        /// <summary>
        /// 秋千
        /// </summary>
        [Description("秋千")]
        Swing = 7,
        /// <summary>
        /// 导弹
        /// </summary>
        [Description("导弹")]
        Missile = 8,
        /// <summary>
        /// 倒计时
        /// </summary>
        [Description("倒计时")]
        Countdown = 9,
        /// <summary>
        /// 二段跳
        /// </summary>
        [Description("二段跳")]
        Jump2 = 10,
        /// <summary>
        /// 飞行
        /// </summary>
        [Description("飞行")]
        Fly = 11,
        /// <summary>
        /// 复活
        /// </summary>
        [Description("复活")]
        Revive = 12,
        /// <summary>
        /// 不复活音乐
        /// </summary>
        [Description("不复活音乐")]
        NoRevive = 13,
        /// <summary>
        /// 结算得分
        /// </summary>
        [Description("结算得分")]
        Points = 14,
        /// <summary>
        /// 进入时空裂缝
        /// </summary>
        [Description("进入时空裂缝")]
        IntoTravel = 15,
        /// <summary>
        /// 落地
        /// </summary>
        [Description("落地")]
        Landing = 16,
        /// <summary>
        /// 死亡
        /// </summary>
        [Description("死亡")]
        Dead = 17,
        /// <summary>
        /// 清屏道具
        /// </summary>
        [Description("清屏道具")]
        FullScreenCoins = 18,
        /// <summary>
        /// 升级购买成功
        /// </summary>
        [Description("升级购买成功")]
        Success = 19,
        /// <summary>
        /// 无敌
        /// </summary>
        [Description("无敌")]
        Invincible = 20,
        /// <summary>
        /// 体力消耗
        /// </summary>
        [Description("体力消耗")]
        CostHeart = 21,
        /// <summary>
        /// 开始滑翔
        /// </summary>
        [Description("开始滑翔")]
        StartGliding = 22,
        /// <summary>
        /// 解锁牢笼
        /// </summary>
        [Description("解锁牢笼")]
        UnlockCage = 23,
        /// <summary>
        /// 幸运转盘动
        /// </summary>
        [Description("幸运转盘动")]
        LuckyWheelStart = 24,
        /// <summary>
        /// 幸运转盘停
        /// </summary>
        [Description("幸运转盘停")]
        LuckyWheelStop = 25,
        /// <summary>
        /// 瀑布
        /// </summary>
        [Description("瀑布")]
        Waterfall = 26,
        /// <summary>
        /// 变身导弹
        /// </summary>
        [Description("变身导弹")]
        TransformMissile = 27,
        /// <summary>
        /// 变身导弹爆炸
        /// </summary>
        [Description("变身导弹爆炸")]
        TransformMissileExplode = 28,
        /// <summary>
        /// 仙人掌攻击
        /// </summary>
        [Description("仙人掌攻击")]
        KungfuCactusAttack = 29,
        /// <summary>
        /// 食人花攻击
        /// </summary>
        [Description("食人花攻击")]
        BigFlowerAttack = 30,

        #region 背景音乐

        /// <summary>
        /// UI背景
        /// </summary>
        [Description("UI背景")]
        Background_UI = 31,
        /// <summary>
        /// 海边背景
        /// </summary>
        [Description("海边背景")]
        Background_Sea = 32,
        /// <summary>
        /// 森林背景
        /// </summary>
        [Description("森林背景")]
        Background_Forest = 33,
        /// <summary>
        /// 穿越模式背景
        /// </summary>
        [Description("穿越模式背景")]
        Background_Travel = 34,
        /// <summary>
        /// 奖励模式背景
        /// </summary>
        [Description("奖励模式背景")]
        Background_Reward = 35,
        /// <summary>
        /// 片头动画背景
        /// </summary>
        [Description("片头动画背景")]
        Background_HeadAnimation = 36,
        /// <summary>
        /// 开头场景加载
        /// </summary>
        [Description("开头场景加载")]
        Background_Start = 37,
        /// <summary>
        /// 游戏场景音乐
        /// </summary>
        [Description("游戏场景音乐")]
        Background_Music = 38,

        #endregion
        #region 高山动画

        /// <summary>
        /// 吃金币Hi
        /// </summary>
        [Description("吃金币Hi")]
        EatCoinHigh = 39,
        /// <summary>
        /// 跳跃Hi
        /// </summary>
        [Description("跳跃Hi")]
        JumpHigh = 40,
        /// <summary>
        /// 死亡Hi
        /// </summary>
        [Description("死亡Hi")]
        DeadHigh = 41,

        #endregion

        #region 主界面新手引导

        /// <summary>
        /// 点击人物
        /// </summary>
        [Description("点击人物")]
        UI_TouchRole = 42,
        /// <summary>
        /// 切换人物
        /// </summary>
        [Description("切换人物")]
        UI_SwithRole = 43,
        /// <summary>
        /// 变身
        /// </summary>
        [Description("变身")]
        UI_RoleTransform = 44,
        /// <summary>
        /// 合体
        /// </summary>
        [Description("合体")]
        UI_Fit = 45,

        #endregion

        /// <summary>
        /// UI界面按钮单击音效
        /// </summary>
        [Description("UI界面按钮单击音效")]
        UI_ButtonClick = 46,

        /// <summary>
        /// 接力赛跑
        /// </summary>
        [Description("接力赛跑")]
        RunningMan = 47,
    }
}
