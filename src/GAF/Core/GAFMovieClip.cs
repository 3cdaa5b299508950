/*
 * Movie clip whose cached states store each object's vertices transformed only by the a, b, c, d
 * matrix, with translation left at zero. Without caching, the vertices are cleared to null.
 */
using UnityEngine;
using GAF.Objects;
using System.Collections.Generic;
using GAFInternal.Core;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAF.Core
{
	[AddComponentMenu("GAF/GAFMovieClip")]
	[RequireComponent(typeof(GAFObjectsManager))]
	[ExecuteInEditMode]
	public class GAFMovieClip : GAFMovieClipInternal<GAFObjectsManager>
	{
		#region Overrides

		protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
		{
			if(settings.cacheStates)
			{

				_State.vertices = new Vector3[4];
				// The translation column stays zero, so cached vertices carry rotation, scale and
				// skew but no position.
				var _Transform = Matrix4x4.identity;
				var _Controller = _Objects[_State.id].impl;
				_Transform[0,0] = _State.a;
				_Transform[0,1] = _State.c;
				_Transform[1,0] = _State.b;
				_Transform[1,1] = _State.d;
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
