/*
 * A pooled enemy that builds a set of laser arms from an ObstacleNode, can spin them about its
 * centre, and can slide along one axis. Setup copies health and node settings, hides every
 * existing arm tip and laser, then reuses or spawns pooled ones for armCount arms spaced evenly
 * around the centre. Update applies the spin and the movement each frame from the fields Setup
 * filled in. Movement starts at once or after moveDelay through Invoke, and Die cancels any
 * pending Invoke and reports nodeId to the parent obstacle.
 */
using UnityEngine;

public class Barrier : BaseEnemy
{
    int nodeId;
    /// <summary>
    /// Degrees per second about z. Update uses it only while isRotating is true, and Setup
    /// overwrites it whenever it sets isRotating to true.
    /// </summary>
    float rotateSpeed = -40f;
    bool isRotating;

    public bool isMoving;
    bool looping;
    Vector2 moveDirection = Vector2.up;
    /// <summary>
    /// offSet is the length of one full leg; moveRange is the distance left in the current leg and
    /// is reset to offSet at each reversal.
    /// </summary>
    float offSet;
    float moveRange;
    float moveSpeed;

    Obstacle parentObstacle;

    protected override void Update()
    {
        if (isRotating)
            myTransform.Rotate(new Vector3(0f, 0f, rotateSpeed * Time.deltaTime));
        if (isMoving)
        {
            Vector2 newPosition = myTransform.localPosition;
            newPosition += moveDirection * moveSpeed * Time.deltaTime;
            // Travel is subtracted only when moveDirection lies on one axis; for a diagonal
            // direction neither branch runs and moveRange never falls.
            if (moveDirection.x == 0)
                moveRange -= Mathf.Abs(newPosition.y - myTransform.localPosition.y);
            else if (moveDirection.y == 0)
                moveRange -= Mathf.Abs(newPosition.x - myTransform.localPosition.x);
            myTransform.localPosition = newPosition;

            // Example: offset 2 and moveSpeed 4 at 0.1 s per frame moves 0.4 per frame, so
            // moveRange reaches 0 after five frames. A looping barrier then flips direction for
            // another leg of 2; otherwise it stops where it is.
            if (moveRange <= 0)
            {
                if (looping)
                {
                    moveRange = offSet;
                    moveDirection = -moveDirection;
                }
                else
                {
                    isMoving = false;
                }
            }
        }
    }

    /// <summary>
    /// Expects child 0 to hold arm tips and child 1 to hold lasers, in matching order. The hiding
    /// loop indexes child 1 with child 0's count, so child 1 needs at least as many children.
    /// </summary>
    public void Setup(int nodeId, float health, ObstacleNode obstacleNode, Obstacle parentObstacle)
    {
        this.nodeId = nodeId;
        this.health.SetHealth(health);
        this.health.SetMaxHealth(health);
        isRotating = obstacleNode.isRotate;
        isMoving = false;
        this.parentObstacle = parentObstacle;

        // Position and angles are reset because a pooled barrier keeps whatever its last use left
        // behind.
        myTransform.localPosition = obstacleNode.localPosition;
        myTransform.localEulerAngles = Vector3.zero;
        // Every arm tip and its laser are hidden first; the rotating branch re-enables only
        // armCount of them.
        for (int i = 0; i < myTransform.GetChild(0).childCount; i++)
        {
            myTransform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            myTransform.GetChild(1).GetChild(i).gameObject.SetActive(false);
        }

        if (obstacleNode.isRotate)
        {
            Vector3 direction = Static.VectorByRotateAngle(-obstacleNode.startAngle, Vector3.up);
            rotateSpeed = obstacleNode.rotateSpeed * obstacleNode.rotateDirection;
            // Example: armCount 3 gives 120, so the three arms point 0, -120 and -240 degrees from
            // the start direction.
            float angle = 360f / obstacleNode.armCount;

            for (int i = 0; i < obstacleNode.armCount; i++)
            {
                // When arm i does not exist yet, a new tip and laser are spawned from the pool.
                // SetParent appends each as the last child, so it lands at index i, where the
                // lines below read it.
                if (myTransform.GetChild(0).childCount < i + 1)
                {
                    GameObject endObj = Pooling.Instance.SpawnObject("ArmEnd", "Obstacles/");
                    endObj.transform.SetParent(myTransform.GetChild(0));

                    GameObject laserObj = Pooling.Instance.SpawnObject("BarrierLazer", "Obstacles/");
                    laserObj.transform.SetParent(myTransform.GetChild(1));
                }
                else
                {
                    myTransform.GetChild(0).GetChild(i).gameObject.SetActive(true);
                    myTransform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                }
                Transform tipTransform = myTransform.GetChild(0).GetChild(i);
                tipTransform.localPosition = Static.GetPointFromPoint(obstacleNode.armLength, direction, Vector3.zero);

                // The laser sits at the midpoint between centre and tip. Its line runs from
                // -distance/2 to +distance/2 on local x and is then turned toward the tip, so it
                // covers centre to tip, and the collider gets the same length and a thickness of
                // 0.2.
                float distance = Vector3.Distance(Vector3.zero, tipTransform.localPosition);
                Transform laserTransform = myTransform.GetChild(1).GetChild(i);
                laserTransform.localPosition = (Vector3.zero + tipTransform.localPosition) / 2;
                LineRenderer lr = laserTransform.GetComponent<LineRenderer>();
                lr.SetPosition(0, new Vector3(-distance / 2, 0));
                lr.SetPosition(1, new Vector3(distance / 2, 0));
                Static.LookAtDirection2D(laserTransform, tipTransform.position);
                laserTransform.GetComponent<BoxCollider2D>().size = new Vector2(distance, 0.2f);
                laserTransform.GetComponent<BarrierLaser>().Init(null, null);

                // Steps the direction on to the next arm.
                direction = Static.VectorByRotateAngle(-angle, direction);
            }
            // The per-frame spin in Update adds to this starting angle.
            myTransform.localEulerAngles = new Vector3(0f, 0f, -obstacleNode.startAngle);
        }
        else
        {
            myTransform.localEulerAngles = Vector3.zero;
        }

        // moveRange and offSet start equal, so the first leg is a full offset.
        if (obstacleNode.isMoving)
        {
            moveRange = offSet = obstacleNode.offset;
            moveSpeed = obstacleNode.moveSpeed;
            moveDirection = obstacleNode.moveDirection;
            looping = obstacleNode.looping;
            if (obstacleNode.moveDelay > 0)
            {
                // Invoke finds StartMoving by name, so renaming that method would stop delayed
                // movement.
                Invoke("StartMoving", obstacleNode.moveDelay);
            }
            else
            {
                isMoving = true;
            }
        }
    }

    /// <summary>
    /// CancelInvoke stops a pending StartMoving, so a barrier killed during its delay does not
    /// start moving once it is pooled.
    /// </summary>
    public override void Die(bool killed = true)
    {
        if (parentObstacle)
            parentObstacle.NodeDestroyed(nodeId.ToString());
        CancelInvoke();
        base.Die(killed);
    }

    public void Explode()
    {
        // Spawns the explosion effect at the barrier's position and hands it back to the pool
        // after 1.5 s.
        Pooling.Instance.ReturnObject(explodeEffectName, Pooling.Instance.SpawnObject(explodeEffectName, myTransform.position, true, "Effects/"), 1.5f);
    }

    void StartMoving()
    {
        isMoving = true;
    }
}
