using UnityEngine;

public class GamePlay : MonoBehaviour
{
    public static GamePlay instance;
    public GameObject[] playcars;
    public GameObject currentplaycar;
    public Vector3 currentPos;
    /// <summary>
    /// Index into playcars of the car now waiting to go; it starts from whatever value is set
    /// before Start.
    /// </summary>
    public int currentCarNum;
    public int lastecarnum=4;
    void Awake()
    {
        instance = this;   
    }
    void Start()
    {
        currentplaycar = playcars[currentCarNum];
        // Captured once, so every later car slides to this first car's z.
        currentPos = playcars[currentCarNum].transform.position;
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            NextCar();
        }
    }
    void NextCar()
    {
        // Releases the waiting car onto its spline before the next one is brought up.
        currentplaycar.GetComponent<SWS.splineMove>().enabled = true;
        if (currentCarNum < playcars.Length-1)
        {
            currentCarNum += 1;
            currentplaycar = playcars[currentCarNum];
            // Slides the next car to the starting z over one second.
            iTween.MoveTo(currentplaycar, iTween.Hash("z", currentPos.z, "time", 1f, "easeType", iTween.EaseType.linear));
        }
        else if (currentCarNum == lastecarnum)
        {
            // Reached only at the last index when it equals lastecarnum, for example index 4 with
            // five cars.
            FindObjectOfType<gamemanager>().StartCoroutine("Nextgamepoint");
        }
    }
}
