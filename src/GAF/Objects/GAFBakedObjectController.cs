/*
 * Component that keeps the GAFBakedObject given to init, readable through bakedObject but settable
 * only inside this class.
 */
using System;
using GAFInternal.Data;
using UnityEngine;
using UnityEngine.Rendering;
using GAFInternal.Core;

namespace GAF.Objects
{
	[Serializable]
	[ExecuteInEditMode]
	[DisallowMultipleComponent]
	[AddComponentMenu("")]
	public class GAFBakedObjectController : MonoBehaviour
	{
		public void init(GAFBakedObject _Object)
		{
			bakedObject = _Object;
		}
		public void updateToState(Mesh _Mesh, Material _Material)
		{
		}
		public GAFBakedObject bakedObject
		{
			get;
			private set;
		}

	}
}
