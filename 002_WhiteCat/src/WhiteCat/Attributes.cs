/*
 * Defines marker attributes for serialized fields, built on Unity's PropertyAttribute. Each one
 * stores its constructor arguments in read-only fields. The public fields that are not read-only,
 * on DirectionAttribute, EulerAnglesAttribute and GetSetAttribute, are not set here and carry
 * state for the code that reads the attribute. Only LineTextAttribute may be applied more than
 * once to the same field.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace WhiteCat
{
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class ClampAttribute : PropertyAttribute
	{
		public readonly float min;
		public readonly float max;
		
		public ClampAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
	
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class DirectionAttribute : PropertyAttribute
	{
		public readonly float length;

		public bool initialized;
		public Vector3 eulerAngles;
		
		public DirectionAttribute(float length = 1f)
		{
			this.length = length;
		}
	}
	
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class EditableAttribute : PropertyAttribute
	{
		public readonly bool editMode;
		public readonly bool playMode;
		
		public EditableAttribute(bool editMode, bool playMode)
		{
			this.editMode = editMode;
			this.playMode = playMode;
		}
	}
	
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class EulerAnglesAttribute : PropertyAttribute
	{
		public bool initialized;
		public Vector3 eulerAngles;
	}
	
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class GetSetAttribute : PropertyAttribute
	{
		/// <summary>
		/// Names the property the field is bound to; propertyInfo and undoString are not set here.
		/// </summary>
		public readonly string propertyName;
		public PropertyInfo propertyInfo;
		public string undoString;
		
		public GetSetAttribute(string propertyName)
		{
			this.propertyName = propertyName;
		}
	}
	
	/// <summary>
	/// The only attribute here allowed several times on one field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = true)]
	public sealed class LineTextAttribute : PropertyAttribute
	{
		public readonly string text;
		
		public LineTextAttribute(string text)
		{
			this.text = text;
		}
	}

	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class MaxAttribute : PropertyAttribute
	{
		public readonly float max;
		
		public MaxAttribute(float max)
		{
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Field,Inherited = true , AllowMultiple = false)]
	public sealed class MinAttribute : PropertyAttribute
	{
		public readonly float min;
		
		public MinAttribute(float min)
		{
			this.min = min;
		}
	}
	


	
}
