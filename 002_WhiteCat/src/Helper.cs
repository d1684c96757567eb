/*
 * Static Unity helpers: main-camera near-plane corners, depth-first child and component searches,
 * and renderer bounds fitted into a BoxCollider. They also cover child-mesh merging, NGUI-relative
 * scale, parented instantiation, point-to-segment tests, vector converters, list shuffling and
 * material visiting. AddBoxCollider builds on GetBounds, and IsBetweenTwo and GetProjectDis build
 * on GetOnlinePos. ClipPlaneAtNear writes into one shared static corner set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCommon;

public static class Helper
{
	/// <summary>
	/// Four world-space corners of a plane in front of the camera, filled by ClipPlaneAtNear.
	/// </summary>
	public class ClipPlanePoints
	{
		public Vector3 UpperLeft;
		public Vector3 UpperRight;
		public Vector3 LowerLeft;
		public Vector3 LowerRight;
	}
	
	/// <summary>
	/// Shared instance that ClipPlaneAtNear overwrites and returns on every call, so an earlier
	/// result held by a caller changes too.
	/// </summary>
	public static Helper.ClipPlanePoints sClipPlanePoints = new Helper.ClipPlanePoints();

    /// <summary>
    /// Clamps a value between a minimum float and maximum float value.
    /// </summary>
    /// <param name="angle">The float to clamp.</param>
    /// <param name="min">The minimum value.</param>
    /// <param name="max">The maximum value.</param>
    /// <returns>Angle between -360' and 360'.</returns>
    public static float ClampAngle(float angle, float min, float max)
    {
        // Wraps by whole turns until the angle lies in [-360, 360], then clamps; 725 becomes 365,
        // then 5, before min and max apply.
        do
        {
            if (angle < -360)
                angle += 360;
            if (angle > 360)
                angle -= 360;
        }
        while (angle < -360 || angle > 360);

        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// CalculateFrustumCorners() Alternative:
    /// It oddly wound the ClipPlanePoints from bottom right, pattern is lower left vs lower right of each ring intersect then from top right.
    /// 
    /// Found here - http://forum.unity3d.com/threads/how-to-calculate-visible-width-and-height-at-the-focus-plane-of-the-camera.182587/#post-1240341
    /// </summary>
    /// <param name="pos">The initial position of the plane, in world space, forward of the camera angled relative to the camera.</param>
    public static ClipPlanePoints ClipPlaneAtNear(Vector3 pos)
    {
        // With no main camera, the shared corners come back unchanged from the last successful
        // call.
        if (Camera.main == null)
        {
            return sClipPlanePoints;
        }
    	
        var trans = Camera.main.transform;
        // Half-extents of the near plane. For a 60° field of view, near plane 0.3 and aspect 16:9,
        // height = 0.3 × tan(30°) ≈ 0.173 and width ≈ 0.308.
        var halffov = Camera.main.fieldOfView / 2f * Mathf.Deg2Rad;
        var aspect = Camera.main.aspect;
        var distance = Camera.main.nearClipPlane;
        var height = distance * Mathf.Tan(halffov);
        var width = height * aspect;

        //将相机参照位置放在指定位置调用该方法可以得到相机视野的焦平面
        sClipPlanePoints.LowerRight = pos + trans.right * width;
        sClipPlanePoints.LowerRight -= trans.up * height;
        sClipPlanePoints.LowerRight += trans.forward * distance;

        sClipPlanePoints.LowerLeft = pos - trans.right * width;
        sClipPlanePoints.LowerLeft -= trans.up * height;
        sClipPlanePoints.LowerLeft += trans.forward * distance;

        sClipPlanePoints.UpperRight = pos + trans.right * width;
        sClipPlanePoints.UpperRight += trans.up * height;
        sClipPlanePoints.UpperRight += trans.forward * distance;

        sClipPlanePoints.UpperLeft = pos - trans.right * width;
        sClipPlanePoints.UpperLeft += trans.up * height;
        sClipPlanePoints.UpperLeft += trans.forward * distance;

        return sClipPlanePoints;
    }
	
	//find the child with the given name in a parent
    public static GameObject GetChildRecurrence(GameObject parent, string name)
    {
        if (parent == null)
		{
			return null;
		}
		
		Transform child = GetChildRecurrence(parent.transform, name);
		
		if (child != null)
		{
			return child.gameObject;
		}

       	return null;
    }
	
	//find the child with the given name in a parent
	public static Transform GetChildRecurrence( Transform parent, string name )
	{
		// Checks the node itself, then Transform.Find on direct children, then recurses
		// depth-first into each child in order. The first match wins; an empty name or null parent
		// gives null.
		if( parent == null || string.IsNullOrEmpty( name ) )
		{
			return null;
		}
		
		Transform ret = parent.name == name ? parent : parent.Find( name );
		
		if( ret == null )
		{
			for( int i = 0; i < parent.childCount; i ++ )
			{
				ret = GetChildRecurrence( parent.GetChild( i ), name );
				if( ret != null )
				{
					return ret;
				}
			}
		}
		
		return ret;
	}
	
	public static Bounds GetBounds( GameObject go )
	{
		if( go == null )
		{
			return new Bounds( Vector3.zero, Vector3.one );
		}
		Renderer[] meshRenderers = go.GetComponentsInChildren<Renderer>();

        Vector3 center = Vector3.zero;
        Vector3 size = Vector3.one;

		if (meshRenderers != null && meshRenderers.Length > 0)
		{
            // Bounds are measured with rotation set to identity, so they follow the object's own
            // axes; the rotation is restored afterwards.
            Quaternion rotation = go.transform.rotation;
            go.transform.rotation = Quaternion.identity;

			float minX;
            float maxX;

			float minY;
            float maxY;

            float minZ;
            float maxZ;

            int firstIndex = 0;
            // Seeds the extents from the first renderer that is neither a particle renderer nor on
            // the ignore-raycast layer. If every renderer is skipped, a unit box at the origin
            // results.
            for (int n = 0; n < meshRenderers.Length; ++n)
            {
                if (meshRenderers[n].particleSystem != null || meshRenderers[n].gameObject.layer == GlobalEnumDefine.LayerIdForIgnoreRaycast)
                {
                    continue;
                }
                center = meshRenderers[n].bounds.center;
                size = meshRenderers[n].bounds.size;

                firstIndex = n;
                break;
            }

			minX = center.x - size.x / 2f;
            maxX = center.x + size.x / 2f;

            minY = center.y - size.y / 2f;
            maxY = center.y + size.y / 2f;

            minZ = center.z - size.z / 2f;
            maxZ = center.z + size.z / 2f;


            // Grows the extents to each remaining eligible renderer; re-reading the seed renderer
            // leaves them unchanged.
            for (int n = firstIndex; n < meshRenderers.Length; ++n)
            {
                if (meshRenderers[n].particleSystem != null || meshRenderers[n].gameObject.layer == GlobalEnumDefine.LayerIdForIgnoreRaycast)
                {
                    continue;
                }
                center = meshRenderers[n].bounds.center;
                size = meshRenderers[n].bounds.size;

				if (center.x - size.x / 2f < minX)
				{
					minX = center.x - size.x / 2f;
				}
                if (center.x + size.x / 2f > maxX)
                {
                    maxX = center.x + size.x / 2f;
                }

				if (center.y - size.y / 2f < minY)
				{
					minY = center.y - size.y / 2f;
				}
                if (center.y + size.y / 2f > maxY)
				{
					maxY = center.y + size.y / 2f;
				}


				if (center.z - size.z / 2f < minZ)
				{
					minZ = center.z - size.z / 2f;
				}
                if (center.z + size.z / 2f > maxZ)
				{
					maxZ = center.z + size.z / 2f;
				}
            }

            // For example, renderers spanning x from -1 to 1 and from 2 to 4 give center x 1.5 and
            // size x 5.
            center = new Vector3((minX + maxX) / 2f, (minY + maxY) / 2f, (minZ + maxZ) / 2f);
            size = new Vector3(maxX - minX, maxY - minY, maxZ - minZ);
            go.transform.rotation = rotation;
		}
        return new Bounds(center, size);
	}
	
	public static Mesh CombineMeshes( GameObject go, Matrix4x4 toLocal )
	{
		if( go == null )
		{
			return null;
		}
		
		MeshFilter[] meshFilters = go.GetComponentsInChildren<MeshFilter>(true);
		
		if (meshFilters == null || meshFilters.Length < 1)
		{
			return null;
		}
		
		CombineInstance[] combines = new CombineInstance[meshFilters.Length];
		
		for (int i = 0; i < combines.Length; i++)
		{
			combines[i].mesh = meshFilters[i].sharedMesh;
			// Vertices pass through each child's local-to-world matrix and then toLocal, so an
			// object's world-to-local matrix yields a mesh in that object's space.
			combines[i].transform = toLocal * meshFilters[i].transform.localToWorldMatrix;
		}
		
		Mesh mesh = new Mesh();
		mesh.CombineMeshes( combines );
		
		return mesh;
	}
	
	public static BoxCollider AddBoxCollider( GameObject go )
	{
		if( go == null )
		{
			return null;
		}
		
		BoxCollider box;
		Bounds bounds = GetBounds( go );
		
		Vector3 center = bounds.center;
		Vector3 size = bounds.size;
		center = go.transform.InverseTransformPoint( center );
		// Dividing by lossyScale removes the object's scale, and the rotation and
		// InverseTransformDirection cancel. A world size of 4 on an axis scaled 2 becomes a local
		// size of 2.
		size = go.transform.InverseTransformDirection( go.transform.rotation * new Vector3( size.x / go.transform.lossyScale.x, size.y / go.transform.lossyScale.y, size.z / go.transform.lossyScale.z ) );
		
		// An existing BoxCollider is reused; another collider type casts to null, so a BoxCollider
		// is added.
		box = go.collider as BoxCollider;
		
		if( box == null )
		{
			box = go.AddComponent<BoxCollider>();
		}
		
		if( box != null )
		{
			box.center = center;
			box.size = size;
		}

		return box;
	}
	
	public static void FixedTo( Transform chl, Transform parent, bool pos2Zero = true, bool rotation2Identity = true, bool scal2One = true )
	{
		// Reparents first, so the resets below are local to the new parent.
		chl.parent = parent;
		
		if( pos2Zero )
		{
			chl.localPosition = Vector3.zero;
		}
		
		if( rotation2Identity )
		{
			chl.localRotation = Quaternion.identity;
		}
		
		if( scal2One )
		{
			chl.localScale = Vector3.one;
		}
	}
	
	public static Vector3 ToScreenScale( Transform transform )
	{
		if( transform == null )
		{
			return Vector3.zero;
		}
		
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(transform.gameObject);
		
		if( uiRoot == null )
		{
			return Vector3.zero;
		}
		else
		{
			return ToScreenScale( uiRoot, transform.lossyScale );
		}
	}
	
	public static Vector3 ToScreenScale( Transform transform, Vector3 lossyScale )
	{
		if( transform == null )
		{
			return Vector3.zero;
		}
		
		UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(transform.gameObject);
		
		if( uiRoot == null )
		{
			return Vector3.zero;
		}
		else
		{
			return ToScreenScale( uiRoot, lossyScale );
		}
	}
	
	public static Vector3 ToScreenScale( UIRoot uiRoot, Vector3 lossyScale )
	{
		if( uiRoot == null )
		{
			return Vector3.zero;
		}
		
		Vector3 scale = uiRoot.transform.lossyScale;
		// Per-axis ratio to the UI root's scale: a lossy scale of 0.005 under a root scaled 0.0025
		// gives 2.
		return new Vector3( lossyScale.x / scale.x, lossyScale.y / scale.y, lossyScale.z / scale.z );
	}
	
	public static GameObject Instantiate( UnityEngine.Object original, Transform parent = null )
	{
		return Instantiate( original, Vector3.zero, Quaternion.identity, Vector3.zero, parent );
	}
	
	public static GameObject Instantiate( UnityEngine.Object original, Vector3 position, Quaternion rotation, Vector3 scale, Transform parent = null )
	{
		if( original == null )
		{
			return null;
		}
		
		GameObject newGo = UnityEngine.GameObject.Instantiate( original, position, rotation ) as GameObject;
		
		// With a parent, position and rotation are reapplied as local values; without one, they
		// stay world values.
		if( parent != null )
		{
			newGo.transform.parent = parent;
			newGo.transform.localPosition = position;
			newGo.transform.localRotation = rotation;
		}
		
		// A zero vector means keep the instantiated scale.
		if( scale != Vector3.zero )
		{
			newGo.transform.localScale = scale;
		}
		
		return newGo;
	}
	
	public static T GetComponentInChildren< T >( GameObject go, bool includeInactive = true ) where T : Component
	{
		if( go == null )
		{
			return null;
		}
		
		T ret = go.GetComponent<T>();
		
		if( ret == null && go.transform.childCount > 0 )
		{
			// Each child is checked and then its subtree, before the next sibling. GetComponent
			// also works on inactive objects, so these are searched too.
			if( includeInactive )
			{
				for( int i = 0; i < go.transform.childCount; i ++ )
				{
					ret = go.transform.GetChild( i ).GetComponent<T>();
					
					if( ret != null )
					{
						return ret;
					}
					else
					{
						ret = GetComponentInChildren< T >( go.transform.GetChild( i ).gameObject, includeInactive );
						if( ret != null )
						{
							return ret;
						}
					}
				}	
			}
			else
			{
				ret = go.GetComponentInChildren<T>();
			}
		}

		return ret;
	}
	
	//判断一个点是否处于两点的中间处
	//所有点共线，且要判断的点离两个起始点距离之和等于起始点之间的距离，则半返回true
	public static bool IsBetweenTwo( Vector3 start, Vector3 end, Vector3 pos )
	{
		// Only the projection onto the line matters. For start (0,0,0) and end (10,0,0), pos
		// (5,3,0) gives 5 + 5 = 10, true; pos (12,1,0) gives 12 + 2 = 14, false.
		Vector3 projectPoint = GetOnlinePos( start, end, pos );
		float distanceFromStartToProjectPoint = Vector3.Distance( projectPoint, start);
		float distanceFromEndToProjectPoint = Vector3.Distance( projectPoint, end);
		float distanceSum = distanceFromStartToProjectPoint + distanceFromEndToProjectPoint;
		float distance = Vector3.Distance( start, end );

        if (Mathf.Abs(distanceSum - distance) < 0.2f)
		{
			return true;
		}
		return false;
	}
	
	// 求出点到直线的投影点
	public static Vector3 GetOnlinePos( Vector3 start, Vector3 end, Vector3 pos )
	{
		return Vector3.Project( pos - start, end - start) + start;
	}

    public static float GetProjectDis(Vector3 start, Vector3 end, Vector3 pos)
	{
		// Perpendicular distance from pos to the infinite line through start and end.
		return Vector3.Distance( GetOnlinePos( start, end, pos ), pos );
	}
	
	#region interact vector3 converter
	public static Vector3 ToUnityVector3( this InteractVector3< float > v3 )
	{
		return new Vector3( v3.x, v3.y, v3.z );
	}
	
	public static InteractVector3< float > ToInteractVector3( this Vector3 v3 )
	{
		return new InteractVector3< float >( v3.x, v3.y, v3.z );
	}
	
	public static List< Vector3 > ToUnityVector3List( this List< InteractVector3< float > > v3s )
	{
		List< Vector3 > list = new List< Vector3 >();
		
		foreach( InteractVector3< float > v3 in v3s )
		{
			list.Add( v3.ToUnityVector3() );
		}
		
		return list;
	}
	
	public static List< InteractVector3< float > > ToInteractVector3List( this List< Vector3 > v3s )
	{
		List< InteractVector3< float > > list = new List< InteractVector3< float > >();
		
		foreach( Vector3 v3 in v3s )
		{
			list.Add( v3.ToInteractVector3() );
		}
		
		return list;
	}
	#endregion interact vector3 converter
	
	public static Transform FindChildByName( this Transform parent, string name )
	{
		// Depth-first through the node and each child's subtree in order; parent must not be null,
		// and no match returns null.
		if( parent.name.Equals( name) )
		{
			return parent;
		}
		else
		{
			foreach( Transform child in parent )
			{
				Transform match = FindChildByName( child, name );
				
				if( match != null )
				{
					return match;
				}
			}
		}
		
		return null;
	}
	
	public static Vector3 Clone( this Vector3 v3 )
	{
		return new Vector3( v3.x, v3.y, v3.z );
	}
	
	/// <summary>
	/// 矩阵变换初始化
	/// </summary>
	/// <returns>The world points.</returns>
	/// <param name="trans">Trans.</param>
	/// <param name="list">List.</param>
	public static List< Vector3 > ToWorldPoints( this Transform trans, List< Vector3 > list )
	{
		// A null list gives an empty result; points are treated as local to trans and kept in
		// order.
		List< Vector3 > local2WPList = new List<Vector3>();
		if ( list != null)
		{
			for ( int i = 0; i < list.Count; i ++ )
			{
				local2WPList.Add(trans.TransformPoint( list[i] ));
			}
		}
		
		return local2WPList;
	}
	
	/// <summary>
	/// 数组随机算法
	/// </summary>
	/// <returns>The list.</returns>
	/// <param name="list">List.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static void RandomList<T>(this System.Collections.Generic.IList<T> list)  
	{  
		// Fisher–Yates in place: each slot from the end swaps with a random slot in [0, index];
		// lists of 0 or 1 items are untouched.
		System.Random random = new System.Random();
		int index = list.Count;  
		while (index > 1) {  
			index--;  
			int randomIndex = random.Next(index + 1);  
			T item = list[randomIndex];  
			list[randomIndex] = list[index];  
			list[index] = item;  
		}  
	}

	public static void ForEachMaterial( this GameObject obj, Action< Material > doAction )
	{
		Renderer[] rds = obj.GetComponentsInChildren<Renderer>( true );
		
		for( int i = 0; i < rds.Length; i ++ )
		{
			if( rds[i] )
			{
				// Renderer.materials yields this renderer's own material instances, so changes
				// skip shared material assets.
				foreach( Material mat in rds[i].materials )
				{
					if( doAction != null )
					{
						doAction( mat );
					}
				}
			}
		}
	}
}
