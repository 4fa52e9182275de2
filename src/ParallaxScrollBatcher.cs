/*
 * Lays out this object's children side by side and shifts them along x as the camera moves, scaled
 * by _moveSpeed.x. Start collects the children, places them at offset 0 and caches the camera's
 * position. Each Update then passes the camera's x change, with its sign flipped, to
 * ParallaxScrollMoveX. Nothing wraps, so the offset keeps accumulating.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxScrollBatcher : MonoBehaviour
{
    public Camera _mainCamera;
    public Vector2    _textureSize;
    public Vector2    _moveSpeed;

    private float     _movePositionX;

    private Transform _transCamera;
    private Vector3   _cameraPos = Vector3.zero;

		List<Transform> _transformParallax = new List<Transform>();

		void Start()
    {
			Transform _parallaxObject = this.transform;
			for( int i = 0; i < _parallaxObject.childCount; ++i )
				_transformParallax.Add( _parallaxObject.GetChild( i ) );

			// This runs before the camera is cached, because the layout does not read the camera.
			ParallaxScrollMoveX( 0f );

			_transCamera = _mainCamera.transform;
			_cameraPos = _transCamera.localPosition;
    }

    /// <summary>
    /// Only x is used. The new size takes effect at the next camera move.
    /// </summary>
    void SetTextureSize(Vector2 _size)
    {
      _textureSize = _size;
    }

		void OnDestroy()
		{
			_transformParallax.Clear();
		}

		void Update()
    {
			if( _moveSpeed.x == 0f )
				return;

			// Comparing the full vector means a y or z camera change also refreshes the cache, but
			// it passes a move of 0.
			if( _transCamera.localPosition != _cameraPos )
			{
				ParallaxScrollMoveX( _cameraPos.x - _transCamera.localPosition.x );
				_cameraPos = _transCamera.localPosition;
			}
    }

		void ParallaxScrollMoveX( float _moveX )
		{
			_movePositionX += _moveX * _moveSpeed.x;
			int _index = 0;
			// Integer division centers the row. For example, 3 children of width 10 give -10, and
			// offset 0 places them at -10, 0 and 10. After a camera move of +2 at speed 0.5, the
			// offset is -1 and they sit at -11, -1 and 9.
			float _fixPosX = (_transformParallax.Count / 2) * -_textureSize.x;
			for( int i = 0; i < _transformParallax.Count; ++i )
			{
				Vector3 _localPos       = _transformParallax[i].localPosition;
				_localPos.x             = _fixPosX + ( _movePositionX + (_index++) * _textureSize.x );
				_transformParallax[i].localPosition = _localPos;
			}
		}
}
