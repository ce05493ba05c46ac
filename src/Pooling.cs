/*
 * Reuses game objects instead of creating new ones, under one auto-created root at (0, 15), in two
 * schemes. General objects are pooled by name: each name gets a child container, idle objects wait
 * inactive inside it, a spawn takes the first one out or instantiates the prefab when none is
 * left, and a return puts it back. Flares, bullets and their explosion effects live in lists, stay
 * under fixed containers, and count as free by an inPool flag or by being inactive. Returns can be
 * delayed in real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quản lý tạo mới đối tượng, object pooling
/// </summary>
public class Pooling : MonoBehaviour
{
    /// <summary>
    /// Singleton Pattern
    /// </summary>
    static Pooling instance;
    /// <summary>
    /// Truy cập ra biến static ngoài class
    /// </summary>
    public static Pooling Instance
    {
        // With none stored, a GameObject named Pooling gets this component; AddComponent runs
        // Awake at once, so the containers exist before the instance is returned.
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("Pooling");
                instance = obj.AddComponent<Pooling>();
            }
            return instance;
        }
    }

    Transform mytransform;
    public Transform myTransform
    {
        get
        {
            return mytransform;
        }
    }

	Transform flareContainer;
	Transform flareExplodeContainer;
	Transform bulletContainer;
	Transform bulletExplodeContainer;

	List<Flare> flares = new List<Flare>();
	List<Transform> flareExplodes = new List<Transform>();
	List<Bullet> bullets = new List<Bullet>();
	List<Transform> bulletExplodes = new List<Transform>();

	void Awake()
    {
        mytransform = transform;
        // Idle objects are reset to local zero in containers under this root, so they wait at
        // world (0, 15).
        mytransform.position = new Vector2(0, 15);

		bulletContainer = new GameObject("BulletContainer").GetComponent<Transform>();
		bulletContainer.SetParent(myTransform);
		bulletContainer.localPosition = Vector3.zero;

		bulletExplodeContainer = new GameObject("BulletExplodeContainer").GetComponent<Transform>();
		bulletExplodeContainer.SetParent(myTransform);
		bulletExplodeContainer.localPosition = Vector3.zero;

		flareContainer = new GameObject("FlareContainer").GetComponent<Transform>();
		flareContainer.SetParent(myTransform);
		flareContainer.localPosition = Vector3.zero;

		flareExplodeContainer = new GameObject("FlareExplodeContainer").GetComponent<Transform>();
		flareExplodeContainer.SetParent(myTransform);
		flareExplodeContainer.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Gọi đối tượng đã sinh ra
    /// </summary>
    /// <param name="name">Tên loại đối tượng</param>
    /// <param name="path">Thêm vào đường dẫn của prefabs</param>
    public GameObject SpawnObject(string name, string path = "")
    {
        return SpawnObject(name, true, path);
    }

    public GameObject SpawnObject(string name, bool isEnable, string path = "")
    {
        // Transform.Find with a plain name checks direct children only; the container for a name
        // is made the first time that name is used.
        Transform container = myTransform.Find(name);
        if (!container)
        {
            GameObject newobj = new GameObject(name);
            container = newobj.transform;
            container.SetParent(myTransform);
            container.localPosition = Vector3.zero;
        }

        if (container.childCount == 0)
        {
            // Empty pool: loads "Prefabs/" + path + name, e.g. "Enemies/" and "Enemy1" give
            // "Prefabs/Enemies/Enemy1"; renaming drops the "(Clone)" suffix, and the copy stays at
            // the scene root.
            GameObject prefab = Instantiate(VResources.Load<GameObject>("Prefabs/" + path + name));
            prefab.name = name;
            prefab.SetActive(isEnable);
            return prefab;
        }
        else
        {
            // Detaching the first idle child removes it from the container, so the next spawn
            // takes the following one.
            Transform child = container.GetChild(0);
            child.parent = null;
            child.gameObject.SetActive(isEnable);
            return child.gameObject;
        }
    }

    /// <summary>
    /// Vị trí không xoay
    /// </summary>
    public GameObject SpawnObject(string name, Vector3 position, bool isEnable = true, string path = "")
    {
        return this.SpawnObject(name, position, Quaternion.identity, isEnable, path);
    }

    /// <summary>
    /// Vị trí và xoay
    /// </summary>
    public GameObject SpawnObject(string name, Vector3 position, Quaternion rotation, bool isEnable = true, string path = "")
    {
        Transform container = myTransform.Find(name);
        if (!container)
        {
            GameObject newobj = new GameObject(name);
            container = newobj.transform;
            container.SetParent(myTransform);
            container.localPosition = Vector3.zero;
        }

        // Sinh mớI
        if (container.childCount == 0)
        {
            GameObject prefab = Instantiate(VResources.Load<GameObject>("Prefabs/" + path + name), position, rotation);
            prefab.name = name;
            prefab.transform.position = position;
            prefab.SetActive(isEnable);
            return prefab;
        }
        // Lấy ra từ Pool
        else
        {
            Transform child = container.GetChild(0);
            child.parent = null;
            // Placement is set before SetActive, so the object's enable callbacks already see the
            // new position and rotation.
            child.position = position;
            child.rotation = rotation;
            child.gameObject.SetActive(isEnable);
            return child.gameObject;
        }
    }

    public void ReturnObject(string name, GameObject obj, float delayTime = 0f)
    {
        // Zero or less returns in this call; a positive delay waits real seconds, unaffected by
        // Time.timeScale.
        if (delayTime <= 0)
        {
            ReturnImmediately(name, obj);
        }
        else
        {
            StartCoroutine(ReturningObject(name, obj, delayTime));
        }
    }

    void ReturnImmediately(string name, GameObject obj)
    {
        // The pool is chosen by the name argument, not the object's current name, and the object
        // is renamed to it.
        Transform container = myTransform.Find(name);
        if (!container)
        {
            GameObject newobj = new GameObject(name);
            container = newobj.transform;
            container.SetParent(myTransform);
            container.localPosition = Vector3.zero;
        }

        Transform objTransform = obj.transform;

        // Deactivated before reparenting, then put at the container origin to wait until
        // SpawnObject takes it again.
        obj.SetActive(false);
        objTransform.SetParent(container);
        objTransform.localPosition = Vector3.zero;
        obj.name = name;
    }

    IEnumerator ReturningObject(string name, GameObject obj, float delayTime)
    {
        yield return new WaitForSecondsRealtime(delayTime);
        this.ReturnImmediately(name, obj);
    }

    /// <summary>
    /// Số lượng object hiện tại dự
    /// </summary>
    public int ObjectCount(string name)
    {
        // Counts only idle objects in the container, not spawned ones; an unknown name gives 0.
        Transform container = myTransform.Find(name);
        if (!container)
        {
            return 0;
        }

        return container.childCount;
    }

    /// <summary>
    /// Giải phóng bớt object
    /// </summary>
    /// <param name="name">Tên loại đối tượng</param>
    /// <param name="count">Còn lại bao nhiêu Object</param>
    public void ReleseObject(string name, int count)
    {
        Transform container = myTransform.Find(name);
        if (container && container.childCount > count)
        {
            // Keeps the first count children and destroys the rest from the end; e.g. 5 idle and
            // count 2 destroy indices 4, 3 and 2.
            for (int i = container.childCount - 1; i >= count; i--)
            {
                Destroy(container.GetChild(i).gameObject);
            }
        }
    }

    public GameObject SpawnEnemy(string name, bool active = true)
	{
		return SpawnObject(name, active, "Enemies/");
	}

	public Flare SpawnFlare(string name)
	{
		// Linear scan of every flare ever made for a free one with the same name; a reused flare
		// stays under the flare container.
		for (int i = 0; i < flares.Count; i++)
		{
			if (flares[i].gameObject.name == name && flares[i].inPool)
			{
				Flare flare = flares[i];
				flare.gameObject.SetActive(true);
				flare.inPool = false;
				return flare;
			}
		}

		// No free match: loads from "Prefabs/Flares/" and keeps the exact name, since the reuse
		// scan compares names.
		GameObject prefabFlare = Instantiate(VResources.Load<GameObject>("Prefabs/Flares/" + name));
		prefabFlare.name = name;
		Flare flareNew = prefabFlare.GetComponent<Flare>();
		flares.Add(flareNew);
		flareNew.myTransform.SetParent(flareContainer);
		flareNew.inPool = false;

		return flareNew;
	}

	public void ReturnFlare(Flare flare, float delayTime = 0f)
	{
		if (delayTime <= 0)
		{
			ReturnFImmediately(flare);
		}
		else
		{
			StartCoroutine(ReturningFlare(flare, delayTime));
		}
	}

	/// <summary>
	/// A returned flare stays in the list and under its container; only inPool lets SpawnFlare hand
	/// it out again.
	/// </summary>
	void ReturnFImmediately(Flare flare)
	{
		flare.gameObject.SetActive(false);
		flare.myTransform.localPosition = Vector3.zero;
		flare.inPool = true;
	}

	IEnumerator ReturningFlare(Flare flare, float delayTime)
	{
		yield return new WaitForSecondsRealtime(delayTime);
		ReturnFImmediately(flare);
	}

	public Transform SpawnFlareExplode(string name, Vector3 position)
	{
		for (int i = 0; i < flareExplodes.Count; i++)
		{
			// Effects have no flag: any inactive one with the name is free, however it was
			// deactivated.
			if (flareExplodes[i].gameObject.name == name && !flareExplodes[i].gameObject.activeSelf)
			{
				Transform flareExplode = flareExplodes[i];
				flareExplode.position = position;
				flareExplode.gameObject.SetActive(true);

				return flareExplode;
			}
		}

		GameObject prefabFlareExplode = Instantiate(VResources.Load<GameObject>("Prefabs/Effects/" + name));
		prefabFlareExplode.name = name;
		Transform flareExplodeNew = prefabFlareExplode.GetComponent<Transform>();
		flareExplodes.Add(flareExplodeNew);
		// Parented first, then placed in world space, so the container offset does not shift the
		// effect.
		flareExplodeNew.SetParent(flareExplodeContainer);
		
		prefabFlareExplode.SetActive(true);
		flareExplodeNew.position = position;
		return flareExplodeNew;
	}

	public void ReturnFlareExplode(Transform flareExplode, float delayTime = 0f)
	{
		if (delayTime <= 0)
		{
			ReturnFEImmediately(flareExplode);
		}
		else
		{
			StartCoroutine(ReturningFlareExplode(flareExplode, delayTime));
		}
	}

	void ReturnFEImmediately(Transform flareExplode)
	{
		flareExplode.gameObject.SetActive(false);
		flareExplode.localPosition = Vector3.zero;
	}

	IEnumerator ReturningFlareExplode(Transform flareExplode, float delayTime)
	{
		yield return new WaitForSecondsRealtime(delayTime);
		ReturnFEImmediately(flareExplode);
	}

	public Bullet SpawnBullet(string name, string additionalPath = "")
	{
		// Same scheme as SpawnFlare, tracked by inPool.
		for (int i = 0; i < bullets.Count; i++)
		{
			if (bullets[i].gameObject.name == name && bullets[i].inPool)
			{
				Bullet bullet = bullets[i];
				bullet.gameObject.SetActive(true);
				bullet.inPool = false;

				return bullet;
			}
		}

		// additionalPath sits between folder and name, but the object is named just name, so
		// same-named bullets from different subfolders share matches.
		GameObject prefabBullet = Instantiate(VResources.Load<GameObject>("Prefabs/Bullets/" + additionalPath + name));
		prefabBullet.name = name;
		Bullet bulletNew = prefabBullet.GetComponent<Bullet>();
		bullets.Add(bulletNew);
		bulletNew.myTransform.SetParent(bulletContainer);
		bulletNew.inPool = false;

		return bulletNew;
	}

	/// <summary>
	/// No default delay here, unlike ReturnFlare; zero or less returns at once.
	/// </summary>
	public void ReturnBullet(Bullet bullet, float delayTime)
	{
		if (delayTime <= 0)
		{
			ReturnBImmediately(bullet);
		}
		else
		{
			StartCoroutine(ReturningBullet(bullet, delayTime));
		}
	}

	void ReturnBImmediately(Bullet bullet)
	{
		bullet.gameObject.SetActive(false);
		bullet.myTransform.localPosition = Vector3.zero;
		bullet.inPool = true;
	}

	IEnumerator ReturningBullet(Bullet bullet, float delayTime)
	{
		yield return new WaitForSecondsRealtime(delayTime);
		ReturnBImmediately(bullet);
	}

	public Transform SpawnBulletExplode(string name, Vector3 position)
	{
		for (int i = 0; i < bulletExplodes.Count; i++)
		{
			if (bulletExplodes[i].gameObject.name == name && !bulletExplodes[i].gameObject.activeSelf)
			{
				Transform bulletExplode = bulletExplodes[i];
				bulletExplode.position = position;
				bulletExplode.gameObject.SetActive(true);

				return bulletExplode;
			}
		}

		// Loads from the same "Prefabs/Effects/" folder as flare effects but uses its own list and
		// container.
		GameObject prefabBulletExplode = Instantiate(VResources.Load<GameObject>("Prefabs/Effects/" + name));
		prefabBulletExplode.name = name;
		Transform bulletExplodeNew = prefabBulletExplode.GetComponent<Transform>();
		bulletExplodes.Add(bulletExplodeNew);
		bulletExplodeNew.SetParent(bulletExplodeContainer);

		prefabBulletExplode.SetActive(true);
		bulletExplodeNew.position = position;
		return bulletExplodeNew;
	}

	public void ReturnBulletExplode(Transform bulletExplode, float delayTime)
	{
		if (delayTime <= 0)
		{
			ReturnBEImmediately(bulletExplode);
		}
		else
		{
			StartCoroutine(ReturningBulletExplode(bulletExplode, delayTime));
		}
	}

	void ReturnBEImmediately(Transform bulletExplode)
	{
		bulletExplode.gameObject.SetActive(false);
		bulletExplode.localPosition = Vector3.zero;
	}

	IEnumerator ReturningBulletExplode(Transform bulletExplode, float delayTime)
	{
		yield return new WaitForSecondsRealtime(delayTime);
		ReturnBEImmediately(bulletExplode);
	}
}
