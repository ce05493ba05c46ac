/*
 * Builds a falling group of pooled barrier nodes from an ObstacleObject and joins chosen pairs
 * with pooled laser segments. Init must run first: it places the group, sets its speed, rebuilds
 * its children and computes the y bounds. FallingDown then starts the motion. Update moves the
 * group down, shows its children once the group drops below maxY, and returns everything to the
 * pool below minY. A wave end clears the group with explosions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Obstacle : MonoBehaviour {

	private Transform mytransform;

	public ObstacleType obstacleType;

	private float fallingSpeed = 1.0f;
	private float minY = -40;
	private float maxY = 40;

	/// <summary>
	/// Keys have the form ".a.b.", so searching for ".3." matches node 3 but not 13 or 31.
	/// </summary>
	private Dictionary<string, GameObject> barrierLazers = new Dictionary<string, GameObject>();
	private bool isFalling;
	private bool childShow;

	public Transform myTransform {
		get {
			return mytransform;
		}
	}

	void Awake() {
		mytransform = transform;
	}

	void Start() {
		this.RegisterListener(EventID.WaveEnd, (param) =>{
			OnWaveEnd();
		});
	}

	private void OnWaveEnd() {
		if(gameObject.activeSelf) {
			ClearAndDisappear(true);
		}
	}

	private void ClearAndDisappear(bool spawnExplode = false) {
		// Lasers are returned to the pool directly, and every other child is treated as a Barrier.
		// The obstacle itself is returned last.
		for(int i = myTransform.childCount - 1; i >= 0; i--) {
			GameObject child = myTransform.GetChild(i).gameObject;
			if(child.gameObject.name.Equals("BarrierLazer")) {
				Pooling.Instance.ReturnObject(child.name, child);
			}
			else {
				Barrier barrier = child.GetComponent<Barrier>();
				if(spawnExplode) {
					barrier.Explode();
				}
				GameController.Instance.RemoveEnemy(barrier, false);
			}
		}
		Pooling.Instance.ReturnObject(gameObject.name, gameObject);
	}

	void Update() {
		if(isFalling) {
			Vector3 pos = myTransform.position;
			pos.y -= fallingSpeed * Time.deltaTime;
			myTransform.position = pos;

			// Below minY the whole group, including the reach of rotating arms, is past the bottom
			// bound.
			if(pos.y < minY) {
				isFalling = false;
				ClearAndDisappear();
			}

			// childShow is set by FallingDown, so the children are revealed only once.
			if(childShow && pos.y < maxY) {
				childShow = false;
				foreach(Transform child in myTransform) {
					child.gameObject.SetActive(true);
				}
			}
		}
	}

	public void Init(ObstacleObject obstacleObject, Difficult waveDiffcult) {
		myTransform.localPosition = obstacleObject.localPosition;
		this.obstacleType = obstacleObject.obstacleType;
		this.fallingSpeed = obstacleObject.floatSpeed;

		Enemy barrier = GameData.Instance.enemies["Barrier"];

		// Clears any children left from an earlier use before building new ones.
		for(int i = myTransform.childCount - 1; i >= 0; i--) {
			GameObject child = myTransform.GetChild(i).gameObject;
			Pooling.Instance.ReturnObject(child.name, child);
		}
		Dictionary<int, ObstacleNode> obstacleNodeById = new Dictionary<int, ObstacleNode>();
		Dictionary<int, Barrier> barrierObById = new Dictionary<int, Barrier>();

		// Both start at 0. MaxUpLocalY becomes the smallest node y, and LocalDownY the largest,
		// each widened by armLength for rotating nodes. For nodes at y=-2 and a rotating node at
		// y=3 with armLength 1, they end at -2 and 4.
		float MaxUpLocalY = 0;
		float LocalDownY = 0;

		for(int i = 0; i < obstacleObject.obstacleNodes.Count; i++) {
			ObstacleNode node = obstacleObject.obstacleNodes[i];
			if(MaxUpLocalY > node.localPosition.y) {
				MaxUpLocalY = node.localPosition.y;
			}
			if(node.isRotate && MaxUpLocalY > node.localPosition.y - node.armLength) {
				MaxUpLocalY = node.localPosition.y - node.armLength;
			}

			if(LocalDownY < node.localPosition.y) {
				LocalDownY = node.localPosition.y;
			}
			if(node.isRotate && LocalDownY < node.localPosition.y + node.armLength) {
				LocalDownY = node.localPosition.y + node.armLength;
			}

			GameObject barrierRaw = Pooling.Instance.SpawnObject(node.obstacleName, "Obstacles/");
			Barrier barrierOb = barrierRaw.GetComponent<Barrier>();
			barrierOb.myTransform.SetParent(myTransform);
            // Only nodes named "Barrier" get HP scaled by wave difficulty; every other node type
            // gets 100000.
            float hp = node.obstacleName.Equals("Barrier") ? barrier.baseHP * waveDiffcult.mobHP : 100000;
            barrierOb.Setup(node.nodeId, hp, node, this);
			obstacleNodeById.Add(node.nodeId, node);
			// Spawned inactive; FallingDown or Update activates it later.
			barrierRaw.SetActive(false);

			// Nodes marked autoDestroy are not registered with GameController.
			if(!node.autoDestroy) {
				GameController.Instance.AddEnemy(barrierOb);
			}

			barrierObById.Add(node.nodeId, barrierOb);
		}

		barrierLazers.Clear();
		foreach(string pair in obstacleObject.pairNodes) {
			// "a.b" becomes two ids. Bad text makes int.Parse throw, and an unknown id makes the
			// dictionary lookups below throw.
			int[] nodes = pair.Split('.').Select(int.Parse).ToArray();
			GameObject barrierLazer = Pooling.Instance.SpawnObject("BarrierLazer", "Obstacles/");
			barrierLazer.transform.SetParent(transform);

			ObstacleNode node1 = obstacleNodeById[nodes[0]];
			ObstacleNode node2 = obstacleNodeById[nodes[1]];

			// Uses the same midpoint, distance and rotation geometry that BarrierLaser recomputes
			// when the barriers move.
			barrierLazer.transform.localPosition = (node1.localPosition + node2.localPosition) / 2;

			float distance = Vector3.Distance(node1.localPosition, node2.localPosition);
			LineRenderer renderer = barrierLazer.GetComponent<LineRenderer>();
			renderer.SetPosition(0, new Vector3(-distance / 2, 0));
			renderer.SetPosition(1, new Vector3(distance / 2, 0));
			barrierLazer.GetComponent<BoxCollider2D>().size = new Vector2(distance, 0.2f);

			Static.LookAtDirection2D(barrierLazer.transform, barrierObById[nodes[0]].myTransform.position);
			barrierLazer.SetActive(false);

			// A repeated pair would make Add throw, because its key already exists.
			barrierLazers.Add(string.Format(".{0}.{1}.", nodes[0], nodes[1]), barrierLazer);

			barrierLazer.GetComponent<BarrierLaser>().Init(barrierObById[nodes[0]], barrierObById[nodes[1]]);
		}

		// With the example above, minY = Static.MinY - 4.5 and maxY = Static.MaxY + 2.5.
		minY = Static.MinY - LocalDownY - 0.5f;
		maxY = Mathf.Abs(MaxUpLocalY) + Static.MaxY + 0.5f;
	}

	public void FallingDown(bool falling) {
		this.isFalling = falling;
		childShow = true;
		// If not falling, children show at once; otherwise Update reveals them below maxY.
		if(!falling) {
			foreach(Transform child in myTransform) {
				child.gameObject.SetActive(true);
			}
		}
	}

	public void NodeDestroyed(string nodeId) {
		// Iterates over a copy of the keys so that a returned laser's key can be removed.
		List<string> lazers = new List<string>(barrierLazers.Keys);
		// Wrapping the id in dots makes it match only whole ids inside the ".a.b." keys.
		string find = string.Format(".{0}.",nodeId);
        foreach (string lazerKey in lazers) 
		{
            if(lazerKey.Contains(find)) {
                Pooling.Instance.ReturnObject(barrierLazers[lazerKey].gameObject.name, barrierLazers[lazerKey].gameObject);
                barrierLazers.Remove(lazerKey);
            }
        }
	}
}
