/*
 * Defines enumerations shared across the game: the kinds of objects placed in a running level, the
 * currencies an upgrade can cost, the skills of a pet taken into a run, the kinds of random items,
 * and a character's sex. The level-object enum puts a Description attribute from
 * System.ComponentModel on each member, so display text can be read through reflection without a
 * separate table. Of these, only SelSex is parsed by the table records here, through RoleData.
 */
using System.ComponentModel;

namespace GameCommon
{
   /// <summary>
   /// Members run contiguously from None = 0 to Basket = 74, so default(InteractItemType) is
   /// None. Each Description repeats its summary text. Spike (23) and Acanthosphere (52) carry the
   /// same description, so mapping text back to a member cannot rely on the text being unique.
   /// Every number is set explicitly, so adding a member never shifts existing ones, and the next
   /// free number is 75.
   /// </summary>
   public enum InteractItemType
    {
       /// <summary>
       /// 无
       /// </summary>
       [Description("无")]
       None = 0,    
       /// <summary>
       /// 金币
       /// </summary>
       [Description("金币")]
    Coin = 1,    
       /// <summary>
       /// 银币
       /// </summary>
       [Description("银币")]
    SilverCoin = 2,
       /// <summary>
       /// 铜币
       /// </summary>
       [Description("铜币")]
    CopperCoin = 3,
       /// <summary>
       /// 宝箱
       /// </summary>
       [Description("宝箱")]
    TreasureBox = 4,
       /// <summary>
       /// 萌能量
       /// </summary>
       [Description("萌能量")]
    Energy = 5,
       /// <summary>
       /// 高级萌能量
       /// </summary>
       [Description("高级萌能量")]
    SeniorEnergy = 6,
       /// <summary>
       /// 超级萌能量
       /// </summary>
       [Description("超级萌能量")]
    SuperEnergy = 7,
       /// <summary>
       /// 胡萝卜
       /// </summary>
       [Description("胡萝卜")]
    Carrot = 8,
       /// <summary>
       /// 护盾
       /// </summary>
       [Description("护盾")]
    Shield = 9,
       /// <summary>
       /// 无敌
       /// </summary>
       [Description("无敌")]
    Invincible = 10,
       /// <summary>
       /// 吸铁石
       /// </summary>
       [Description("吸铁石")]
    Magnet = 11,
       /// <summary>
       /// 加速
       /// </summary>
       [Description("加速")]
    SpeedUp = 12,
       /// <summary>
       /// 飞行
       /// </summary>
       [Description("飞行")]
    Fly = 13,
       /// <summary>
       /// 全屏金币
       /// </summary>
       [Description("全屏金币")]
    FullScreenCoin = 14,
       /// <summary>
       /// 变身导弹
       /// </summary>
       [Description("变身导弹")]
    TransformMissile = 15,
       /// <summary>
       /// 萌能量吸收器
       /// </summary>
       [Description("萌能量吸收器")]
    EnergyCollect = 16,
       /// <summary>
       /// 萌能量增幅
       /// </summary>
       [Description("萌能量增幅")]
    EnergyUp = 17,
       /// <summary>
       /// 火箭背包
       /// </summary>
       [Description("火箭背包")]
    FlyBag = 18,
       /// <summary>
       /// 萌能量探测器
       /// </summary>
       [Description("萌能量探测器")]
    EnergyFind = 19,
       /// <summary>
       /// 小怪
       /// </summary>
       [Description("小怪")]
    SmallMonster = 20,
       /// <summary>
       /// 大怪
       /// </summary>
       [Description("大怪")]
    BigMonster = 21,
       /// <summary>
       /// 飞弹
       /// </summary>
       [Description("飞弹")]
    Missile = 22,
       /// <summary>
       /// 钉刺
       /// </summary>
       [Description("钉刺")]
    Spike = 23,
       /// <summary>
       /// 深渊
       /// </summary>
       [Description("深渊")]
    Abyss = 24,
       /// <summary>
       /// 砖块
       /// </summary>
       [Description("砖块")]
    Block = 25,
       /// <summary>
        /// 随机砖块
       /// </summary>
       [Description("随机砖块")]
    RandomBlock = 26,
       /// <summary>
       /// 穿越传送点
       /// </summary>
       [Description("穿越传送点")]
    Transport = 27,
       /// <summary>
       /// 奖励传送点
       /// </summary>
       [Description("奖励传送点")]
    RewardTransport = 28,
       /// <summary>
       /// 场景地图起点
       /// </summary>
       [Description("场景地图起点")]
    SceneStartPoint = 29,
       /// <summary>
       /// 锁链
       /// </summary>
       [Description("锁链")]
    Chain = 30,
       /// <summary>
       /// 蘑菇
       /// </summary>
       [Description("蘑菇")]
    Mushroom = 31,
       /// <summary>
       /// 攀爬墙面
       /// </summary>
       [Description("攀爬墙面")]
    ClimbingWall = 32,
       /// <summary>
       /// 镜头动画
       /// </summary>
       [Description("镜头动画")]
    CameraAnimation = 33,
       /// <summary>
       /// 荡绳
       /// </summary>
       [Description("荡绳")]
    Rope = 34,
       /// <summary>
       /// 加速带
       /// </summary>
       [Description("加速带")]
    SpeedAdvance = 35,
       /// <summary>
       /// 炸弹蘑菇
       /// </summary>
       [Description("炸弹蘑菇")]
    BombMushroom = 36,
       /// <summary>
       /// 弹跳蘑菇
       /// </summary>
       [Description("弹跳蘑菇")]
    JumpMushroom = 37,
       /// <summary>
       /// 武术仙人掌
       /// </summary>
       [Description("武术仙人掌")]
    KungFuCactus = 38,
       /// <summary>
       /// 火焰图腾
       /// </summary>
       [Description("火焰图腾")]
    FireTotem = 39,
       /// <summary>
       /// 盔甲兵
       /// </summary>
       [Description("盔甲兵")]
    ArmourMonster = 40,
       /// <summary>
       /// 灯笼花
       /// </summary>
       [Description("灯笼花")]
    LightFlower = 41,
       /// <summary>
       /// 绷带猪
       /// </summary>
       [Description("绷带猪")]
    BandagePig = 42,
       /// <summary>
       /// 陨石（火焰）
       /// </summary>
       [Description("陨石（火焰）")]
    Meteorolite = 43,
       /// <summary>
       /// 大嘴花
       /// </summary>
       [Description("大嘴花")]
    BigFlower = 44,
       /// <summary>
       /// 魔法飞弹（火焰）
       /// </summary>
       [Description("魔法飞弹（火焰）")]
    MagicMissile = 45,
       /// <summary>
       /// 舌头怪
       /// </summary>
       [Description("舌头怪")]
    TongueMonster = 46,
       /// <summary>
       /// 随机图腾
       /// </summary>
       [Description("随机图腾")]
    RandomTotem = 47,
       /// <summary>
       /// 传送水晶
       /// </summary>
       [Description("传送水晶")]
    Transmit = 48,
       /// <summary>
       /// 人体大炮
       /// </summary>
       [Description("人体大炮")]
    Cannon = 49,
       /// <summary>
       /// 神秘浮石
       /// </summary>
       [Description("神秘浮石")]
    SecretStone = 50,
       /// <summary>
       /// 摆锤
       /// </summary>
       [Description("摆锤")]
    PendulumBob= 51,
       /// <summary>
       /// 钉刺
       /// </summary>
       [Description("钉刺")]
    Acanthosphere = 52,
       /// <summary>
       /// 蠢鸭
       /// </summary>
       [Description("蠢鸭")]
    StupidDuck = 53,
       /// <summary>
       /// 铜币组
       /// </summary>
       [Description("铜币组")]
    CoppersGroup = 54,
       /// <summary>
       /// 银币组
       /// </summary>
       [Description("银币组")]
    SilversGroup = 55,
       /// <summary>
       /// 金币组
       /// </summary>
       [Description("金币组")]
    CoinsGroup = 56,
       /// <summary>
       /// 双倍金币组
       /// </summary>
       [Description("双倍金币组")]
    CoinsDoubleGroup = 57,
       /// <summary>
       /// 接力点
       /// </summary>
       [Description("接力点")]
    RelayRace = 58,
       /// <summary>
       /// 车厢
       /// </summary>
       [Description("车厢")]
    Carriage = 59,
       /// <summary>
       /// 替身影儿
       /// </summary>
       [Description("替身影儿")]
    TISHEN_YINGER = 60,
       /// <summary>
       /// 替身米朱
       /// </summary>
       [Description("替身米朱")]
    TISHEN_MIZHU = 61,
       /// <summary>
       /// 替身童子
       /// </summary>
       [Description("替身童子")]
    TISHEN_TONGZI = 62,
       /// <summary>
       /// 骷髅兵
       /// </summary>
       [Description("骷髅兵")]
    SKELETON_SOLIDER = 63,
       /// <summary>
       /// 飞行史莱姆
       /// </summary>
       [Description("飞行史莱姆")]
    SLIMEFLY = 64,
       /// <summary>
       /// 僵尸恶霸
       /// </summary>
       [Description("僵尸恶霸")]
    ZOMBIE_BULLY = 65,
       /// <summary>
       /// 黄蜂
       /// </summary>
       [Description("黄蜂")]
    HORNET = 66,
       /// <summary>
       /// 僵尸
       /// </summary>
       [Description("僵尸")]
    ZOMBIE = 67,
       /// <summary>
       /// 炸弹(死亡)
       /// </summary>
       [Description("炸弹(死亡)")]
    BOMB_DEAD = 68,
       /// <summary>
       /// 炸弹(待机)
       /// </summary>
       [Description("炸弹(待机)")]
    BOMB_IDLE = 69,
       /// <summary>
       /// 雪人
       /// </summary>
       [Description("雪人")]
    XUEREN = 70,
       /// <summary>
       /// 技能开启
       /// </summary>
       [Description("技能开启")]
    OPEN_SKILL = 71,
       /// <summary>
       /// 等待剧情
       /// </summary>
       [Description("等待剧情")]
    WaitForPlot = 72,
       /// <summary>
       /// 怪物边界
       /// </summary>
       [Description("怪物边界")]
    MonsterBound = 73,
       /// <summary>
       /// 篮子
       /// </summary>
       [Description("篮子")]
    Basket = 74
    }
}

namespace GameCommon
{
    /// <summary>
    /// Starts at 1, so default(LevelUpType), value 0, names no cost type; an unset field reads as
    /// neither Coin nor Diamond.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 升级消耗类型
    /// </summary>
    public enum LevelUpType
    {
        /// <summary>
        /// The explicit 1 sets the start of the sequence for the members after it.
        /// </summary>
        Coin = 1,	// 金币
        /// <summary>
        /// Takes 2 implicitly from Coin, so inserting a member before it would renumber it.
        /// </summary>
        Diamond, // 钻石
    }
}

namespace GameCommon
{
    /// <summary>
    /// Numbered explicitly from 1 to 14 with no 0, so default(PetSkillType) matches no skill. A new
    /// skill can take 15 without shifting the others.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 出战宠物技能类型
    /// </summary>
    public enum PetSkillType
    {
        /// <summary>
        /// 得分加成
        /// </summary>
        ScoreAddtion = 1,
        /// <summary>
        /// 金币加成
        /// </summary>
        CoinAddtion = 2,
        /// <summary>
        /// 全屏消灭怪物
        /// </summary>
        FullScreenClearMonster = 3,
        /// <summary>
        /// 随机道具
        /// </summary>
        GoldConverter = 4,
        /// <summary>
        /// 起跑加速
        /// </summary>
        StartSprint = 5,
        /// <summary>
        /// 滑翔强化
        /// </summary>
        MakeMasterGlide = 6,
        /// <summary>
        /// 复活次数
        /// </summary>
        MakeMasterRevive = 7,
        /// <summary>
        /// 生产铜币
        /// </summary>
        ProduceCopperCoin = 8,
        /// <summary>
        /// 生产银币
        /// </summary>
        ProduceSilverCoin = 9,
        /// <summary>
        /// 生产金币
        /// </summary>
        ProduceGoldCoin = 10,
        /// <summary>
        /// 生产护盾
        /// </summary>
        ProduceShield = 11,
        /// <summary>
        /// 生产磁铁
        /// </summary>
        ProduceMagnet = 12,
        /// <summary>
        /// 生产钻石
        /// </summary>
        ProduceDiamon = 13,
        /// <summary>
        /// 随机
        /// </summary>
        ProduceRandom = 14
    } 
}

namespace GameCommon
{
    /// <summary>
    /// Only RadomPro is numbered; the rest follow implicitly, so ProtectionPro is 2 and
    /// ExtractPetPro is 7. Reordering or inserting members therefore changes the number of every
    /// member after the change, and 0 stays unused.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 随机道具类型
    /// </summary> 
    public enum ProType
    {
        /// <summary>
        /// 随机获得一种道具
        /// </summary>
        RadomPro = 1,
        /// <summary>
        /// 根据出战宠物2技能现一次无限护盾，持续30s
        /// </summary>
        ProtectionPro,
        /// <summary>
        /// 根据出站宠物1技能起跑加速
        /// </summary>
        StartAddSpeedPro,
        /// <summary>
        /// 本局吸附30秒
        /// </summary>
        MagentPro,
        /// <summary>
        /// 下一个角色免跑
        /// </summary>
        RolerelayPro,
        /// <summary>
        /// 穿越30秒
        /// </summary>
        GhostDrugPro,
        /// <summary>
        /// 直接吸取两个随机宠物碎潘
        /// </summary>
        ExtractPetPro
    }
}

namespace GameCommon
{
    /// <summary>
    /// RoleData reads the Sex column through StringToEnum, so a cell may hold either a name in any
    /// letter case or the number.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 性别
    /// </summary> 
    public enum SelSex
    {
        /// <summary>
        /// Boy is 1, not 0; a blank Sex cell gives Boy.
        /// </summary>
        Boy = 1,
        /// <summary>
        /// Girl is 2, so the cell text "2" or "girl" parses to it.
        /// </summary>
        Girl = 2
    }
}
