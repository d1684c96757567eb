/*
 * Interface and gameplay event kinds, numbered upward from Unknown at zero, with a count member
 * closing the list.
 */
using UnityEngine;

public enum UIEventType
{
    /// <summary>
    /// Zero, so an unset event field reads as Unknown.
    /// </summary>
    Unknown = 0,
    UIMenuPart,
    UISelPetPart,
    UIPetDrawUI,
    UITaskPart,
    UIShowTip,
    UIChangeRotate,
    UIShopClose,
    OnShowUI,
    OnCloseUI,
    PlayerJump,
    PlayerSlide,
    UIGuideFinger,
    ShowPoints,//Item Distance
    ShowDisctance,
    ShowSkillTransform,
    ShowSkillSheild,
    StartCDProgress,
    StopCDProgress,
    DisableMainSkill,
    ShowPauseBtn,
    ShowGameTip,
    AudioRolePauseBtn,
    UIProgress,
    UpdataCoinData,
    UnlockRole,
    UnlockPet,
    BuyResult,
    FitBuyFirstTime,
    BBTUpLevel,
    ZZGUpLevel,
    ZZGBuy,
    ShowAchieve,
    ShowFPS,
    ShowMainTips,
    ShowLogoEffect,
    ShowRewardProgress,
    QualityChanged,
    IsPlayCartoon,
    OnButtonClick,
    /// <summary>
    /// Equals the number of members above it, here 40, as long as new kinds are added before this
    /// line.
    /// </summary>
    UIEventTypeCount
}
