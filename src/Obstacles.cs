/*
 * Animates an obstacle in one of three modes chosen by typeObstacle: back-and-forth movement
 * around its starting local position, steady rotation, or back-and-forth growth above its starting
 * scale. Awake may destroy the object at random; otherwise it records the starting transform and
 * raises speed with the selected level. Each axis of direct sets that axis's rate and direction,
 * and its sign flips whenever the offset hits a bound.
 */
using UnityEngine;

public class Obstacles : MonoBehaviour
{
    public int percentShow = 85;
    public TypeObstacle typeObstacle;
    public Vector3 direct;
    Vector3 originPoint;
    Vector3 originScale;
    Quaternion originAngle;
    public Vector2 minMaxPoint = new Vector2(-2, 2);
    public Vector2 minMaxScale = new Vector2(0, 2);
    public float speed = 3f;
    public float maxSpeed = 10f;
    private Vector3 step = Vector3.zero;
    private Vector3 directStep = new Vector3(1f, 1f, 1f);

    void Awake()
    {
        // Random.Range with ints returns 0 to 99, so with percentShow at 85 the values 85 to 99
        // destroy the obstacle, a 15 percent chance.
        int randomValue = Random.Range(0, 100);
        if (randomValue >= percentShow)
        {
            Destroy(transform.gameObject);
            return;
        }

        originPoint = transform.localPosition;
        originAngle = transform.localRotation;
        originScale = transform.localScale;

        // At level 5 the default speed of 3 becomes 3.5; the result is capped at maxSpeed.
        speed += Modules.levelSelected * 0.1f;
        if (speed > maxSpeed)
            speed = maxSpeed;
    }

    void Update()
    {
        if (typeObstacle == TypeObstacle.move)
        {
            float valueMove = speed * Time.deltaTime;
            // step is the accumulated offset from originPoint; with direct.x at 1, speed 3 and 60
            // frames per second, it grows 0.05 a frame and reaches the bound 2 after 40 frames.
            step = new Vector3(step.x + direct.x * valueMove, step.y + direct.y * valueMove, step.z + direct.z * valueMove);
            if (step.x <= minMaxPoint.x)
            {
                step.x = minMaxPoint.x;
                direct.x = -direct.x;
            }
            else if (step.x >= minMaxPoint.y)
            {
                step.x = minMaxPoint.y;
                direct.x = -direct.x;
            }
            if (step.y <= minMaxPoint.x)
            {
                step.y = minMaxPoint.x;
                direct.y = -direct.y;
            }
            else if (step.y >= minMaxPoint.y)
            {
                step.y = minMaxPoint.y;
                direct.y = -direct.y;
            }
            if (step.z <= minMaxPoint.x)
            {
                step.z = minMaxPoint.x;
                direct.z = -direct.z;
            }
            else if (step.z >= minMaxPoint.y)
            {
                step.z = minMaxPoint.y;
                direct.z = -direct.z;
            }
            transform.localPosition = new Vector3(originPoint.x + step.x, originPoint.y + step.y, originPoint.z + step.z);
        }
        else if (typeObstacle == TypeObstacle.rotate)
        {
            // Rotation runs at 20 degrees per second per unit of speed, scaled on each axis by
            // direct.
            float valueRotate = 20 * speed * Time.deltaTime;
            transform.Rotate(direct.x * valueRotate, direct.y * valueRotate, direct.z * valueRotate);
        }
        else if (typeObstacle == TypeObstacle.scale)
        {
            float valueScale = speed * Time.deltaTime;
            step = new Vector3(step.x + direct.x * valueScale, step.y + direct.y * valueScale, step.z + direct.z * valueScale);
            // Because step starts at 0, which equals the default lower bound, a negative starting
            // direct is clamped and flipped on the first frame, so with the default bounds the
            // scale never drops below originScale.
            if (step.x <= minMaxScale.x)
            {
                step.x = minMaxScale.x;
                direct.x = -direct.x;
            }
            else if (step.x >= minMaxScale.y)
            {
                step.x = minMaxScale.y;
                direct.x = -direct.x;
            }
            if (step.y <= minMaxScale.x)
            {
                step.y = minMaxScale.x;
                direct.y = -direct.y;
            }
            else if (step.y >= minMaxScale.y)
            {
                step.y = minMaxScale.y;
                direct.y = -direct.y;
            }
            if (step.z <= minMaxScale.x)
            {
                step.z = minMaxScale.x;
                direct.z = -direct.z;
            }
            else if (step.z >= minMaxScale.y)
            {
                step.z = minMaxScale.y;
                direct.z = -direct.z;
            }
            transform.localScale = new Vector3(originScale.x + step.x, originScale.y + step.y, originScale.z + step.z);
        }
    }
}
