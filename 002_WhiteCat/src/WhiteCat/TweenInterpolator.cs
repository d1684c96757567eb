/*
 * Editor path tool: the tween that moves along a WCPair's path, looked up next to its BezierPath.
 */
namespace WhiteCat
{
	public class TweenInterpolator : BaseBehaviour
	{

	}
}
