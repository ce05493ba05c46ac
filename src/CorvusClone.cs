/*
 * Runs a pooled clone that spins its wings up and then flies at enemies, bouncing off the screen
 * edges until it runs out of bounces. Setup resets the clone and starts the CloneReady coroutine.
 * That coroutine tweens the wings outward, ramps the spin speed, and then sets the moving flag and
 * a direction. Update reads the rotating and moving flags set there, moves the clone, and calls
 * Bounce every frame. Bounce turns the clone at each edge, counts the bounces, and calls Disappear
 * once the count drops below zero. While moving, the trigger handler consumes bullets and damages
 * enemies it touches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class CorvusClone : Flare
{
    [SerializeField]
    private GameObject cloneObj;
    [SerializeField]
    private Transform wings;
    [SerializeField]
    private Vector3[] wingPositions;
    [SerializeField]
    private float rotateSpeed = 540;
    [SerializeField]
    private float maxRotateSpeed = 540;
    [SerializeField]
    private ParticleSystem smoke;

    /// <summary>
    /// Measured in degrees, since it is converted with Deg2Rad before Tan is applied.
    /// </summary>
    private float minBounceRad = 30;
    private float radius = 0.3f;
    private float moveSpeed = 10;
    private int bounceCount = 3;
    private ShipCorvus motherShip;

    private float xEdge;
    private float yEdge;
    private bool rotating;
    private bool moving;
    private float lastBounceTime;

    private void Start()
    {
        // The edges are inset by radius, so Bounce reacts as soon as the clone's centre comes
        // within radius of the screen bounds.
        xEdge = Static.MaxX - radius;
        yEdge = Static.MaxY - radius;
        cloneObj.transform.localScale = new Vector3(0.8f, 0.8f, 0);
    }
    // Update is called once per frame
    private void Update()
    {
        if (rotating)
        {
            wings.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
        }
        if (moving)
        {
            Vector3 tempPos = myTransform.position;
            tempPos += direction * moveSpeed * Time.deltaTime;
            myTransform.position = tempPos;
            Bounce(tempPos);
        }
    }

    public override void Setup(float damage, params object[] pars)
    {
        base.Setup(damage, pars);
        rotating = false;
        moving = false;
        boxCollider.enabled = false;
        // Wings restart at the centre at half scale, so that CloneReady's tweens expand them again
        // on each reuse from the pool.
        for (int i = 0; i < wings.childCount; i++)
        {
            wings.GetChild(i).localPosition = Vector3.zero;
            wings.GetChild(i).localScale = new Vector3(0.5f, 0.5f, 1);
        }
        smoke.Play();
        cloneObj.SetActive(true);
        // pars must hold, in order, an int bounce count, a float speed, a Vector3, a float spin-up
        // duration and the ShipCorvus.
        bounceCount = (int)pars[0];
        moveSpeed = (float)pars[1];
        StartCoroutine(CloneReady((Vector3)pars[2], (float)pars[3]));
        // CloneReady reads motherShip only after its loop has yielded at least once, so this
        // assignment still comes before that use.
        motherShip = (ShipCorvus)pars[4];
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Bullet"))
        {
            Bullet bullet = collision.GetComponent<Bullet>();
            // Bullets touching the clone are consumed with no enemy passed; a CorsairRocket, for
            // example, then skips its splash and only goes back to the pool.
            bullet.HitEnemy();
        }
        else if (collision.tag.Equals("Enemy"))
        {
            BaseEnemy enemy = collision.GetComponent<BaseEnemy>();
            Transform explode = Pooling.Instance.SpawnFlareExplode(flareExplodeName, enemy.myTransform.position);
            Pooling.Instance.ReturnFlareExplode(explode, 1);
            enemy.TakeDamage(damage);
        }
    }
    private IEnumerator CloneReady(Vector3 position, float duration)
    {
        float waitTime = 0;
        // Since waitTime is 0, timeLeft equals the full duration.
        float timeLeft = duration - waitTime;
        for (int i = 0; i < wings.childCount; i++)
        {
            // wingPositions needs at least as many entries as wings has children.
            wings.GetChild(i).DOLocalMove(wingPositions[i], timeLeft);
            wings.GetChild(i).DOScale(Vector3.one, timeLeft);
        }
        rotating = true;
        rotateSpeed = 0;
        // The speed reaches its maximum after about timeLeft seconds; for example, 540 over 0.5 s
        // is 1080 degrees per second squared. A zero duration makes this infinite, so the loop
        // ends after one frame.
        float increaseSpeed = maxRotateSpeed / timeLeft;
        do
        {
            rotateSpeed += increaseSpeed * Time.deltaTime;
            yield return null;
        }
        while (rotateSpeed < maxRotateSpeed);
        // The clamp removes the overshoot from the last increment.
        rotateSpeed = maxRotateSpeed;
        //Move
        moving = true;
        // The collider stays off until here, so the clone cannot hit anything while it spins up.
        boxCollider.enabled = true;
        Transform near = GameController.Instance.EnemyNearestToObject(motherShip.myTransform);
        if (near)
        {
            direction = (near.position - myTransform.position).normalized;
        }
        else
        {
            direction = Vector3.up;
        }
    }
    private void Bounce(Vector2 position)
    {
        // Once bounceCount is below zero, the clone no longer reacts to edges.
        if (bounceCount >= 0)
        {
            bool hitEdge = false;
            Vector2 explodePos = position;
            if (position.x < -xEdge || position.x > xEdge)
            {
                hitEdge = true;
                // The side-wall case retargets the first on-screen enemy in the list; the top and
                // bottom case below picks one at random by sorting on new GUIDs.
                Transform target = GameController.Instance.enemies.Where(e => e.inScreen).Select(e => e.myTransform).FirstOrDefault();
                if (target)
                {
                    direction.z = 0;
                    direction = (target.position - myTransform.position).normalized;
                }
                else
                {
                    Vector2 newDirection = new Vector2(-direction.x, direction.y);
                    //Check minimum bounce angle
                    float angle = Mathf.Abs(Vector2.Angle(direction, newDirection));
                    if (angle < minBounceRad)
                    {
                        // Trace: direction (0.1, 0.995) gives an angle of about 11.5, so y = 0.1 ×
                        // tan(24.26°) ≈ 0.045. That turns the mirrored direction (-0.1, 0.995)
                        // into about (-0.1, 0.045), roughly 24° above horizontal.
                        float y = Mathf.Abs(newDirection.x) * Mathf.Tan(Mathf.Deg2Rad * (minBounceRad - angle / 2));
                        if (newDirection.y < 0)
                        {
                            newDirection.y = -y;
                        }
                        else
                        {
                            newDirection.y = y;
                        }
                    }
                    direction.z = 0;
                    direction = newDirection.normalized;
                }
                // The explosion is pinned to the screen border on the side that was crossed.
                if (position.x < -xEdge)
                {
                    explodePos.x = -Static.MaxX;
                }
                else
                {
                    explodePos.x = Static.MaxX;
                }
            }
            if (position.y < -yEdge || position.y > yEdge)
            {
                hitEdge = true;
                Transform target = GameController.Instance.enemies.Where(e => e.inScreen).Select(e => e.myTransform).OrderBy(t => System.Guid.NewGuid()).FirstOrDefault();
                if (target)
                {
                    direction.z = 0;
                    direction = (target.position - myTransform.position).normalized;
                }
                else
                {
                    Vector2 newDirection = new Vector2(direction.x, -direction.y);
                    //Check minimum bounce angle
                    float angle = Mathf.Abs(180 - Vector2.Angle(direction, newDirection));
                    if (angle < minBounceRad)
                    {
                        float x = Mathf.Abs(newDirection.y) * Mathf.Tan(Mathf.Deg2Rad * (minBounceRad - angle / 2));
                        if (newDirection.x < 0)
                        {
                            newDirection.x = -x;
                        }
                        else
                        {
                            newDirection.x = x;
                        }
                    }
                    direction.z = 0;
                    direction = newDirection.normalized;
                }
                if (position.y < -yEdge)
                {
                    explodePos.y = -Static.MaxY;
                }
                else
                {
                    explodePos.y = Static.MaxY;
                }
            }
            // The 0.35 s cooldown counts only one bounce while the clone stays past an edge for
            // several frames. With a count of 3, three bounces explode and the fourth calls
            // Disappear.
            if (hitEdge && Time.time - lastBounceTime > 0.35f)
            {
                bounceCount--;
                lastBounceTime = Time.time;
                if (bounceCount < 0)
                {
                    Disappear();
                }
                else
                {
                    Transform explode = Pooling.Instance.SpawnFlareExplode(flareExplodeName, explodePos);
                    Pooling.Instance.ReturnFlareExplode(explode, 1);
                }
            }
        }
    }
    public void Disappear()
    {
        // The active check stops a second call from returning the same clone to the pool twice.
        if (cloneObj.activeSelf)
        {
            rotating = false;
            moving = false;
            smoke.Play();
            boxCollider.enabled = false;
            cloneObj.SetActive(false);
            Pooling.Instance.ReturnFlare(this, 0.5f);
        }
    }
}
