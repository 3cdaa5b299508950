/*
 * Movie clip for baked objects that, with state caching on, precomputes each state's vertex
 * positions, including translation. Without caching the state's vertices are cleared to null.
 */
using System.Collections.Generic;
using UnityEngine;
using GAF.Objects;
using GAFInternal.Data;
using GAFInternal.Core;
using GAFInternal.Objects;

namespace GAF.Core
{
	[AddComponentMenu("GAF/GAFBakedMovieClip")]
	[RequireComponent(typeof(GAFBakedObjectsManager))]
	[ExecuteInEditMode]
	public class GAFBakedMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
	{
		#region Overrides

		protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
		{
			if(settings.cacheStates)
			{

				_State.vertices = new Vector3[4];
				// Dividing local position by pixelsPerUnit over scale turns pixels into units: 100
				// per unit at scale 1 maps a position of (200, 50) to (2, -0.5) before offsets.
				var _ScaleFactor = settings.pixelsPerUnit / settings.scale;
				var _Transform = Matrix4x4.identity;
				var _Controller = _Objects[_State.id].impl;
				// With MultiplyPoint3x4 this yields x' = a*x + c*y + tx and y' = b*x + d*y + ty.
				_Transform[0,0] = _State.a;
				_Transform[0,1] = _State.c;
				_Transform[1,0] = _State.b;
				_Transform[1,1] = _State.d;
				_Transform[0,3] = _State.localPosition.x / _ScaleFactor + _Controller.serializedProperties.offset.x + settings.pivotOffset.x;
				// The y sign is flipped, so positive state y moves the vertex down.
				_Transform[1,3] = -_State.localPosition.y / _ScaleFactor + _Controller.serializedProperties.offset.y + settings.pivotOffset.y;
				_Transform[2,3] = 0;
				for(var _I=0;_I<_Controller.initialVertices.Length;_I++)
				{
					_State.vertices[_I] = _Transform.MultiplyPoint3x4( _Controller.initialVertices[_I]   );
				}
			} else
			{
				_State.vertices = null;
			}
		}
		#endregion

	}
}
