/*
 * Fades in the material of this object's first grandchild by raising its alpha every 0.2 seconds,
 * then removes itself once fully opaque.
 */
using UnityEngine;

///<summary>
/// 托盘位置显示
///</summary>
public class EnergyShowControl : MonoBehaviour {

	//引用栈可见性组件材质
    public Material material;
	//初始化透明度值
	float minAlpha;
	//当前透明度
	public float curAlpha;
	//最大透明度
	float maxAlpha = 1f;
	//透明度变化速度
	float varifySpeed = 0.08f;
	
	void Awake () {
		//引用当前物体材质
        material = transform.GetChild(0).GetChild(0).gameObject.renderer.material;

        if (material == null)
        {
            print("托盘位置提示box颜色控制脚本无法进行，找不到托盘指示box的Material");
        }
        InvokeRepeating("ShowOut",0,0.2f);
	}

    void ShowOut()
    {
        if (material == null)
        {
            return;
        }
        //不断加透明度
        curAlpha += varifySpeed;
        //将透明度限定在0-1范围之间
        curAlpha = Mathf.Clamp(curAlpha, minAlpha, maxAlpha);

        //获取并修改当前材质透明度
        Color color = material.color;
        color.a = curAlpha;
        //将透明度应用到材质
        material.color = color;

        //出现完成，销毁脚本
        if (curAlpha == 1)
        {
            // Starting from 0, the thirteenth step gives 1.04, which the clamp turns into exactly
            // 1 (about 2.4 seconds after Awake), so the equality check holds.
            Destroy(this);
        }
    }
}
