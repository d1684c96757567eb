/*
 * Arena rules panel that adds no behavior beyond UIBase.
 */
using UnityEngine;

public class UI_ArenaRule : UIBase
{
}
