/*
 * Editor path tool: a path object that the level data tools look up on a WCPair's path.
 */
namespace WhiteCat
{
	public class BezierPath : BaseBehaviour
	{

	}
}
