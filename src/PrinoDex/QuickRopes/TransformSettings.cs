using System;
using UnityEngine;

namespace PrinoDex.QuickRopes
{
	/// <summary>
	/// Position/rotation/scale bundle for transforms, in a convenient struct form
	/// </summary>
	[System.Serializable]
	public struct TransformSettings
	{
		/// <summary>
		/// The position of the transform
		/// </summary>
		[SerializeField]
		public Vector3 position;
		
		/// <summary>
		/// The euler rotation of the transform
		/// </summary>
		[SerializeField]
		public Vector3 eulerRotation;
		
		/// <summary>
		/// The transform rotation
		/// </summary>
		public Quaternion rotation
		{
			get
			{
				return Quaternion.Euler(eulerRotation);
			}
			set
			{
				eulerRotation = value.eulerAngles;
			}
		}

		/// <summary>
		/// The transform scale
		/// </summary>
		[SerializeField]
		public Vector3 scale;
	}

}
