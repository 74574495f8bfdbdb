/*
 * Drives a CharacterController around a loop of waypoints on a horizontal circle of radius
 * randomRadius centred on the world origin. Start builds a two-point loop, adds a controller if
 * none is attached and creates a target transform. Each Update steers toward the target, applies
 * gravity, and moves the target to the next waypoint once the object is within radiusCheck of it
 * horizontally. Number keys rebuild the loop with 2 to 10 points.
 */
using UnityEngine;

public class AIPatrol : MonoBehaviour
{
    [Header("Setting")]
    public Transform[] waypoints = new Transform[0];
    public float radiusCheck = 3.0f;
    public float randomRadius = 10.0f;
    public float speed = 3.0f;

    [Header("UnReference")]
    private Transform target;
    public int current = 0;
    private CharacterController controller;
    private Vector3 StartPos;

    private void Start()
    {
        // 记录起始位置
        StartPos = transform.position;

        // 绕圈模式：用 randomRadius 作为半径生成
        SetupRandomWaypoints(2);

        // 角色控制器初始化
        controller = GetComponent<CharacterController>();
        if (!controller)
        {
            controller = gameObject.AddComponent<CharacterController>();
        }

        // 目标点初始化
        if (target == null) target = new GameObject("AITarget").transform;
        // This replaces the waypoint position just set, so on the first Update the distance is 0,
        // current becomes 1 and waypoints[1] is the first point actually visited.
        target.position = transform.position;
    }

    void Update()
    {
        // ========== Move 逻辑 ==========
        Vector3 direction = target.position - transform.position;
        // Flattening before normalizing keeps horizontal speed equal to speed whatever the height
        // difference.
        direction.y = 0;
        direction = direction.normalized;
        direction *= speed * Time.deltaTime;

        // A target straight above or below normalizes to zero, so LookAt is skipped.
        if (direction.magnitude > 0)
        {
            transform.LookAt(transform.position + direction);
        }

        // The vertical part is a fixed doubled-gravity step rather than accumulated velocity: with
        // gravity -9.81 and a 0.02 s frame it is about -0.39 units.
        direction.y = Physics.gravity.y * 2 * Time.deltaTime;
        controller.Move(direction);

        // ========== Proceed 逻辑 ==========
        Vector3 dist = target.position;
        // The target's height is ignored so that only horizontal distance decides arrival.
        dist.y = transform.position.y;

        if ((transform.position - dist).magnitude < radiusCheck)
        {
            current++;
            if (current == waypoints.Length)
            {
                current = 0;
            }
            target.position = waypoints[current].position;
        }

        // ========== 快捷键：2-0 生成随机路点（绕圈模式）==========
        // 按 2 → 2 个点
        if (Input.GetKeyDown(KeyCode.Alpha2)) SetupRandomWaypoints(2);
        // 按 3 → 3 个点
        if (Input.GetKeyDown(KeyCode.Alpha3)) SetupRandomWaypoints(3);
        // 按 4 → 4 个点
        if (Input.GetKeyDown(KeyCode.Alpha4)) SetupRandomWaypoints(4);
        // 按 5 → 5 个点
        if (Input.GetKeyDown(KeyCode.Alpha5)) SetupRandomWaypoints(5);
        // 按 6 → 6 个点
        if (Input.GetKeyDown(KeyCode.Alpha6)) SetupRandomWaypoints(6);
        // 按 7 → 7 个点
        if (Input.GetKeyDown(KeyCode.Alpha7)) SetupRandomWaypoints(7);
        // 按 8 → 8 个点
        if (Input.GetKeyDown(KeyCode.Alpha8)) SetupRandomWaypoints(8);
        // 按 9 → 9 个点
        if (Input.GetKeyDown(KeyCode.Alpha9)) SetupRandomWaypoints(9);
        // 按 0 → 10 个点
        if (Input.GetKeyDown(KeyCode.Alpha0)) SetupRandomWaypoints(10);
    }

    /// <summary>
    /// 绕圈路点生成
    /// </summary>
    void SetupRandomWaypoints(int amount)
    {
        // Fewer than two points is ignored and the current loop is kept.
        if (amount < 2) return;

        // 清理旧点
        if (waypoints.Length > 0)
        {
            foreach (var t in waypoints)
            {
                Destroy(t.gameObject);
            }
        }

        // 生成新点
        waypoints = new Transform[amount];
        for (int i = 0; i < amount; i++)
        {
            waypoints[i] = new GameObject("Waypoint_" + i).transform;
            Vector3 randPos = Random.insideUnitSphere;
            randPos.y = 0;
            // Flattening and normalizing puts every point exactly randomRadius from the origin at
            // height 0.
            randPos = randPos.normalized * randomRadius;
            waypoints[i].position = randPos;
        }

        // 重置从第一个点开始绕圈
        if (target == null) target = new GameObject("AITarget").transform;
        target.position = waypoints[0].position;
        current = 0;
    }
}
