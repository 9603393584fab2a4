/*
 * Spawns road platforms of random width and height at this object's x and, while the game runs,
 * makes the current platform start moving once it is far enough from the previous one, then spawns
 * the next. A guard is spawned five seconds after start; if LoadGaurd runs again, the existing
 * guard is sent Move instead.
 */
using UnityEngine;

public class RoadGenerator : MonoBehaviour
{
    public GameObject objRoad;
    public Transform lastPlatform;
    public Transform currPlatform;
    private float minRoadLength= 2.0f;
    private float maxRoadLength= 20.0f;

    private float minDistance = 2;
    private float maxDistance= 10;
    private float requiredDistance;

    private float minHeight= -3.5f;
    private float maxHeight= 3.75f;

    public GameObject guard;
    private GameObject m_guard;

	void Start ()
    {
        // GenerateRoad and Update both read lastPlatform, so it has to be assigned before Start.
        if (currPlatform == null)
        {
            currPlatform = GenerateRoad();
        }

        // The first gap is only 0.5, so the first platform is released almost as soon as the last
        // one moves away.
        requiredDistance = 0.5f;

        Invoke("LoadGaurd", 5);
	}

    void LoadGaurd()
    {
        if (m_guard == null)
        {
            m_guard = Instantiate(guard) as GameObject;
        }
        else
        {
            m_guard.SendMessage("Move");
        }
    }
	
	void Update ()
    {
        if (GameManager.CurrentGameState == GamePlayState.running)
        {
            Vector3 lastPlatPos = lastPlatform.position;
            if (Mathf.Abs(lastPlatPos.x - currPlatform.position.x) >= requiredDistance)
            {
                currPlatform.gameObject.AddComponent<Mover>();
                lastPlatform = currPlatform;

                currPlatform = GenerateRoad();

                // Gap is half of each width plus a random 2 to 10: widths 4 and 10 with a random 5
                // give 2 + 5 + 5 = 12.
                requiredDistance = lastPlatform.localScale.x / 2.0f + currPlatform.localScale.x / 2.0f + Random.Range(minDistance, maxDistance);
                Debug.Log(requiredDistance);

            }
        }
	}

    /// <summary>
    /// Generates the road.
    /// </summary>
    /// <returns>The road.</returns>
    Transform GenerateRoad()
    {
        GameObject obj = Instantiate(objRoad) as GameObject;
        Vector3 length = obj.transform.localScale;
        length.x = Random.Range(minRoadLength, maxRoadLength);
        obj.transform.localScale = length;
        Vector3 pos = obj.transform.position;
        // Offsetting by half the width puts the platform's left end at the spawner's x, given a
        // centred scale.
        pos.x = transform.position.x + obj.transform.localScale.x/2.0f;
        pos.y = Random.Range(minHeight, maxHeight);
        // A new platform is never more than 3 above the last one; with the last at y 0, a roll of
        // 3.5 becomes 3.
        pos.y = Mathf.Clamp(pos.y, minHeight, lastPlatform.position.y + 3);

        obj.transform.position = pos;

        return obj.transform;
    }
}
