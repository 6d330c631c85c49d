using UnityEngine;
using UnityEngine.UI;

public class fcUI_RawImage_UVAnimation : MonoBehaviour {
	/// <summary>
	/// Tile counts must be at least 1; they divide the UV size and the frame index.
	/// </summary>
	[SerializeField] private int _uvTile_X = 1;												// tile X 개수.
	[SerializeField] private int _uvTile_Y = 1;                                             // tile Y 개수.
	/// <summary>
	/// Seconds each frame is held, not frames per second.
	/// </summary>
	[SerializeField] private float _frameRate = 1f;                                         // 재생 간격.
	
	private UnityEngine.UI.RawImage _rawImage;												// raw image.
	private UnityEngine.Rect _uvRect;														// uv 정보.
	private float _elapsedTime;																// 재생 시간.
	[SerializeField] private bool _isPingPong = false;										// loop를 핑퐁으로 할껀지 여부.
	[SerializeField] private float _delayTime = 0f;                                         // 재생 딜레이 간격.
	private float _delayElapsedTime = 0f;													// 딜래이 경과 시간.
	private int _frameIndex = 0;															// 몇번 프레임 인지 index.
	private CanvasGroup _canvas_group = null;												// 캔버스 그룹.

	/// <summary>
	/// Caches the parent CanvasGroup, then repeats the OnEnable setup.
	/// </summary>
	void Start( ) {
		_canvas_group = gameObject.GetComponentInParent<CanvasGroup>( );
		OnEnable( );
	}
	
	// 파츠를 빠져나갔다가 돌아오는 경우 효과를 재 초기화
	void OnEnable( ) {
		_rawImage = gameObject.GetComponent<RawImage>();
    	if( _rawImage == null ) {
			enabled = false;
        	return;
    	}
    	
		_uvRect = _rawImage.uvRect;  
	}
	
	/// <summary>
	/// Frames run left to right from the top row. With 4x2 tiles the size is (0.25, 0.5), and frame
	/// 5 sits at column 1, row 1, so its position is (0.25, 0).
	/// </summary>
	void Update() {
		// The animation pauses while the parent group is fully transparent.
		if( _canvas_group != null && 
			_canvas_group.alpha <= 0 ) {
			return;
		}
		
		//UV Animation
		
		Vector2 t_v2UVsize = new Vector2( 1.0f / (float)_uvTile_X, 1.0f / (float)_uvTile_Y );
		
		_uvRect.size = t_v2UVsize; // 현재 Tile 크기가 uv 좌표로 얼마만한지의 비.		
		// The rect applied here carries the position computed at the end of the previous Update,
		// so a new frame shows one Update late.
		_rawImage.uvRect = _uvRect;//원래 했던데로 UV변화 시켜준다.
		
		int t_iFrameWidth = _uvTile_X * _uvTile_Y; // 총 타일가로 세로의 수.
		int t_iMaxFrame = _uvTile_X * _uvTile_Y; // 최종 프레임 카운트라인.
		
		if( _isPingPong == true ) {
			t_iMaxFrame = _uvTile_X * _uvTile_Y * 2; // 핑퐁 플레이일 경우 최종 프레임 카운트라인.
		}

		// Time does not count toward the next frame while a delay is running.
		if( _delayElapsedTime > 0 ) { 
			_delayElapsedTime = Mathf.Max( _delayElapsedTime - Time.deltaTime, 0 );
		}
		else {
			_elapsedTime += Time.deltaTime;
		}
		
		if( _elapsedTime >= _frameRate) {
			// Leftover time past _frameRate is dropped rather than carried over.
			_elapsedTime = 0;			
			_frameIndex++;

			// 핑퐁일 경우.
			if( _isPingPong == true ) {
				// In ping-pong mode the delay starts at the turning point, not at the wrap back to
				// 0.
				if( _frameIndex == _uvTile_X * _uvTile_Y ) {
					_delayElapsedTime = _delayTime;
				}
				// 최대 카운트가 되면 0을 초기화.
				else if( _frameIndex >= t_iMaxFrame ) {
					_frameIndex = 0;
				}
			}
			else {
				// 최대 카운트가 되면 0을 초기화.
				if( _frameIndex >= t_iMaxFrame ) {
					_frameIndex = 0;
					_delayElapsedTime = _delayTime;
				}
			}
		}

		int t_iTemp = _frameIndex;

		// 핑퐁일 경우 현재 출력할 프레임 카운트를 구한다.
		if( _isPingPong == true ) {
			// 뒤집기 이전 프레임 카운트를 체크.
			if( _frameIndex < _uvTile_X * _uvTile_Y ) {
				t_iTemp = Mathf.Clamp( _frameIndex, 0, t_iFrameWidth-1 );
			}
			// 뒤집기 후 프레임 카운트를 체크.
			else {
				// Playing backwards, with 8 tiles, index 9 shows frame 7 and index 15 shows frame
				// 1.
				t_iTemp = Mathf.Clamp( (t_iFrameWidth) - ( _frameIndex - (t_iFrameWidth) ), 0, t_iFrameWidth-1 );
			}
		}

		int t_iGetHeight = t_iTemp / _uvTile_X;//현 UV에서 세로 높이.
		int t_iGetWidth = t_iTemp - ( _uvTile_X * t_iGetHeight );//현 UV에서 현재 가로 프레임 인덱스 번호.
		
		//uv 좌표상 위치. y는 뒤집어져 있기때문에 계산식을 반대로 넣는다.
		Vector2 t_v2UVPostion = new Vector2( t_v2UVsize.x * t_iGetWidth, 1.0f - t_v2UVsize.y * (t_iGetHeight+1) );
		_uvRect.position = t_v2UVPostion;
	}
}
