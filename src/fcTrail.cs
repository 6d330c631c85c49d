using System.Collections.Generic;
using UnityEngine;
using System.Collections;

/// <summary>
/// 트레일 컨트롤러 스크립트
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class fcTrail : MonoBehaviour
{
    public bool _emit_overwrite;
    public float _life_time = 0.5f;
    /// <summary>
    /// This is compared against a squared distance in AddTrail, so 0.2 means about 0.45 world
    /// units.
    /// </summary>
    public float _min_distance = 0.2f;
    /// <summary>
    /// The cap applies only to the per-frame inserts in ActiveTrail. The insert in EmitTrail and
    /// the smoothing inserts are not limited by it.
    /// </summary>
    public int _max_trail = 50;

    public AnimationCurve _height_curve;
    public Gradient _trail_color;
    public bool _use_smooth;
    public bool _use_tail_blend = true;

    /// 트레일 변형을 위한 옵션
    public bool _use_follow;
    public Vector3 _vec_follow_dir;
    public float _random_scale;

    /// <summary>
    /// Trail Info
    /// </summary>
    class TrailInfo
    {
        public Vector3 point;
        public Vector3 dir;
        public float time;

        public TrailInfo()
        {
        }
        public TrailInfo(Vector3 pos, Vector3 d, float t)
        {
            point = pos;
            dir = d;
            time = t;
        }
    }

    /// <summary>
    /// Trail Init
    /// </summary>
    List<TrailInfo> _lst_trails = new List<TrailInfo>();
    /// <summary>
    /// This is the reciprocal of _life_time and maps a point's age onto 0..1.
    /// </summary>
    private float _per_life_time;
    private float _cur_distance;
    private Vector3 _insert_position;

    /// <summary>
    /// The index stays -1 until SetTrail is called.
    /// </summary>
    private int _trail_index = -1;
    private TrailInfo _temp_trail;

    private Matrix4x4 _local_space_transform;

    /// <summary>
    /// Menber Variable
    /// </summary>
    private Transform _transform;
    private Transform _taget;

    private Mesh _mesh;
    private Vector3[] _vertices;
    private Color[] _colors;
    private Vector2[] _uv;

    private MeshRenderer _mesh_renderer;
    private Material _trail_material;

    public int p_trail_index
    {
        get { return _trail_index; }
    }

    /// <summary>
    /// Trail Setting
    /// </summary>
    /// <param name="index"></param>
    /// <param name="taget"></param>
    public void SetTrail(int index, Transform taget, Transform parent)
    {
        // SetTrail must run before EmitTrail, because AddTrail reads _taget and UpdateTrail reads
        // _transform.
        _transform = transform;
        _transform.parent = parent;
        _transform.localPosition = Vector3.zero;
        _transform.localRotation = Quaternion.identity;

        _taget = taget;
        _trail_index = index;
    }

    void Awake()
    {
        MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        // MeshFilter.mesh returns an instance, so clearing it leaves the shared mesh asset
        // untouched.
        _mesh = meshFilter.mesh;

        _mesh_renderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        _trail_material = _mesh_renderer.material;
    }

    /// <summary>
    /// Trail On/Off
    /// </summary>
    /// <param name="is_emit">Is emit.</param>
    /// <param name="trail_life">Trail life.</param>
    public void EmitTrail(bool is_emit, float trail_life = 0)
    {
        // EmitTrail(false) only stops new points. The running coroutine keeps drawing until the
        // remaining points expire. A positive trail_life replaces _life_time on every emit.
        _emit_overwrite = is_emit;
        if (!_emit_overwrite)
            return;

        AddTrail(Time.time);

        _emit_overwrite = true;
        if (trail_life > 0)
            _life_time = trail_life;
        _per_life_time = 1f / _life_time;

        // String-based StopCoroutine only stops coroutines started by name. Stopping first keeps a
        // single coroutine rebuilding the mesh.
        StopCoroutine("ActiveTrail");
        StartCoroutine("ActiveTrail");
    }

    IEnumerator ActiveTrail()
    {
        // The loop keeps going after emission stops, until every point has aged out.
        while (_emit_overwrite || _lst_trails.Count > 0)
        {
            /// 트레일 입력
            if(_emit_overwrite && _max_trail > _lst_trails.Count)
                AddTrail(Time.time);

            /// 트레일 업데이트
            UpdateTrail(Time.time, Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Clear
    /// </summary>
    public void ClearTrail()
    {
        StopCoroutine("ActiveTrail");
        if (_mesh != null)
        {
            _mesh.Clear();
            _lst_trails.Clear();
        }
    }

    public void SetTrailColor(Color color)
    {
        _trail_material.SetColor(fcShaderSerializable._id_color, color);
    }

    /// <summary>
    /// 트레일 입력 함수
    /// </summary>
    /// <param name="current_time">Current time.</param>
    private void AddTrail(float current_time)
    {
        _insert_position = _taget.position;
        // Index 0 is the newest point and the last index is the oldest. A point is added only when
        // the tip (point + dir) has moved more than _min_distance in squared distance.
        if( _lst_trails.Count <= 0 || 
            (_cur_distance = (_lst_trails[0].point + _lst_trails[0].dir - (_insert_position + _taget.forward)).sqrMagnitude) > _min_distance )
        {
            TrailInfo trail_info = new TrailInfo(_insert_position, _taget.forward, current_time);

            /// 랜덤 변수에 따라 위치를 랜덤으로 설정함 (흔들림)
            if (_random_scale > 0)
                trail_info.point += Random.insideUnitSphere * _random_scale;

            // Smoothing needs two existing points for the Catmull-Rom curve. The step count is the
            // ratio of squared distances, for example 0.8 / 0.2 = 4.
            if (_use_smooth && _lst_trails.Count >= 2 && _cur_distance > _min_distance)
                AddSmoothTrail(trail_info, _cur_distance / _min_distance);
            else
                _lst_trails.Insert(0, trail_info); /// 기본적인 트레일 입력
        }
    }

    /// <summary>
    /// 트레일 부드럽게 보간해주기
    /// </summary>
    /// <param name="trail">Trail.</param>
    /// <param name="smooth_step">Smooth step.</param>
    private void AddSmoothTrail(TrailInfo trail, float smooth_step)
    {
        float start_time = _lst_trails[0].time;
        float step = _min_distance;
        float per_step = 1f / smooth_step;

        Vector3 start_point0 = _lst_trails[0].point;
        Vector3 start_point1 = _lst_trails[1].point;
        Vector3 start_dir0 = _lst_trails[0].dir + start_point0;
        Vector3 start_dir1 = _lst_trails[1].dir + start_point1;
        TrailInfo lerp_val;

        // p runs from step up to smooth_step - step. With step 0.2 and smooth_step 4 that is p =
        // 0.2 to 3.6, about 18 points, each inserted at the head.
        for (float p = step; p < smooth_step - step; p += step)
        {
            lerp_val = new TrailInfo();
            /// CatmullRom 함수를 통한 Point의 위치 Lerp
            lerp_val.point = Interpolate.CatmullRom3(start_point1, start_point0, trail.point, p, smooth_step);
            /// CatmullRom 함수를 통한 Dir의 위치 Lerp
            lerp_val.dir = (Interpolate.CatmullRom3(start_dir1, start_dir0, trail.point + trail.dir, p, smooth_step) - lerp_val.point).normalized;
            /// 선형 시간으로 보간 (비례식)
            lerp_val.time = Mathf.Lerp(start_time, trail.time, p * per_step);

            /// 트레일 입력 (Add) (트레일은 리스트 순서가 큰쪽이 시간이 과거이다, 머리의 시작이 10이고 끝이 1이면 10 - 1 - 2 - .. - 1 순으로 리스트에 저장)
            _lst_trails.Insert(0, lerp_val);
        }
    }

    void OnDisable()
    {
        ClearTrail();
    }

    /// <summary>
    /// 트레일 업데이트
    /// </summary>
    /// <param name="current_time">Current time.</param>
    /// <param name="deltaTime">Delta time.</param>
    private void UpdateTrail(float current_time, float deltaTime)
    {
        /// 시간에 지난 트레일은 삭제
        while (_lst_trails.Count > 0 && current_time > _lst_trails[_lst_trails.Count - 1].time + _life_time)
            _lst_trails.RemoveAt(_lst_trails.Count - 1);

        /// 트레일이 계속해서 따라오게 하려면 (시작점이 움직이게 하려면)
        if (_use_follow)
        {
            foreach (TrailInfo trail in _lst_trails)
                trail.point += _vec_follow_dir * deltaTime;
        }

        /// 현재 리스트에 있는 트레일이 없다면 그릴 것이 없으니 리턴
        if (_lst_trails.Count <= 0)
        {
            _mesh_renderer.enabled = false;
            return;
        }
        else
            _mesh_renderer.enabled = true;
        // The mesh is cleared before new, possibly shorter, arrays are assigned, so the old
        // triangles never index past the new vertex count.
        _mesh.Clear();

        // Each point yields two vertices: a base at the point and a tip along dir, scaled by the
        // height curve.
        int lst_count = _lst_trails.Count;

        /// 월드 좌표를 가져오기 위한 Trail 배열 
        _vertices = new Vector3[lst_count * 2];
        _colors = new Color[lst_count * 2];
        _uv = new Vector2[lst_count * 2];

        /// 로컬 좌표를 위한 좌표계 입력 (부모 -> 자식)
        _local_space_transform = _transform.worldToLocalMatrix;

        /// (원하는 길이만큼 그래프 민듬)
        for (int i = 0; i < lst_count; ++i)
        {
            // Age maps to 0..1. For example, with a 0.5 s life (_per_life_time 2), a point 0.25 s
            // old gives 0.5.
            _temp_trail = _lst_trails[i];

            /// 트레일 계산 (시간을 기준으로 해놓았으므로 시간으로 표시함)
            /// clamp를 0에서 1로 조정함으로써 x축을 0에서 1사이로 표시함
            float percent_time = Mathf.Clamp01((current_time - _temp_trail.time) * _per_life_time);

            /// 트레일 배열에 퍼센트, 퍼센트 + 1로 입력함으로써 트레일의 값은 x축이 0에서 1로 증가하는 배열이 됨
            _vertices[i * 2] = _local_space_transform.MultiplyPoint(_temp_trail.point);
            _vertices[i * 2 + 1] = _local_space_transform.MultiplyPoint(_temp_trail.point + _temp_trail.dir * _height_curve.Evaluate(percent_time));

            /// uv는 x축에 시간 비율, y축에 0과 1을 입력
            _uv[i * 2] = new Vector2(percent_time, 0f);
            _uv[i * 2 + 1] = new Vector2(percent_time, 1f);

            /// 그라데이션에 따른 색상 입력
            Color color = _trail_color.Evaluate(percent_time);
            _colors[i * 2] = color;
            _colors[i * 2 + 1] = color;
        }

        /// 트레일의 그라데이션에 맞추어 꼬리쪽에 점점 블렌딩이 이루어질 수 있게 해주는 루프문
        if (_use_tail_blend)
        {
            // Both vertices of point i get the tip color scaled by (count - i) / count. With 4
            // points that is 1, 0.75, 0.5 and 0.25.
            float tail_blend = 1f / lst_count;
            for (int i = 0; i < lst_count; ++i)
            {
                ref Color head_color = ref _colors[i * 2];
                ref Color last_color = ref _colors[i * 2 + 1];
                head_color = last_color = last_color * ((lst_count - i) * tail_blend);
            }
        }

        /// 방출 중에는 트레일 머리를 타겟 위치에 고정
        if (_emit_overwrite)
        {
            // While emitting, the head is pinned to the target's current pose, with UV x 0 and the
            // first gradient color.
            _vertices[0] = _local_space_transform.MultiplyPoint(_taget.position);
            _vertices[1] = _local_space_transform.MultiplyPoint(_taget.position + _taget.forward * _height_curve.keys[0].value);

            /// 보간문제때문에 끄트머리 뾰족뾰족 - > 동일하게 만드려면 
            _uv[0] = _uv[1] = Vector2.zero;
            _uv[1].y = 1f;
            _colors[0] = _colors[1] = _trail_color.colorKeys[0].color;
        }

        /// 메시 데이터
        int[] triangles = new int[lst_count * 6];
        // Only count - 1 quads are filled. The last six indices stay 0 and form a degenerate
        // triangle that draws nothing.
        for (int i = 0; i < lst_count - 1; ++i)
        {
            triangles[i * 6] = i * 2; triangles[i * 6 + 1] = i * 2 + 1; triangles[i * 6 + 2] = i * 2 + 2;
            triangles[i * 6 + 3] = i * 2 + 2; triangles[i * 6 + 4] = i * 2 + 1; triangles[i * 6 + 5] = i * 2 + 3;
        }

        // Vertices are assigned before triangles so every index is valid when the triangles are
        // set.
        _mesh.vertices = _vertices;
        _mesh.colors = _colors;
        _mesh.uv = _uv;
        _mesh.triangles = triangles;
    }
}
