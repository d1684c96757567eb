/*
 * An empty UIBase panel with no behaviour beyond its base class.
 */
using UnityEngine;

public class UI_Loading : UIBase
{
   
}
