/*
 * Each frame it reads the mouse, steps the animals, and swaps them between two lists. When the
 * leader reaches the stage's z, it is turned around and moved from AllAnimals into
 * AnimalsNextPosition in arrival order. Once AllAnimals is empty, the stage index advances and the
 * list is refilled in that order. When the last animal gets near the stage point, all animals turn
 * back and their current positions become the new follow targets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Moves a line of animals stage by stage. The leader walks along z to the current stage, and each
/// follower walks to the saved position of the animal ahead of it.
/// </summary>
public class AnimalsParent : MonoBehaviour
{
    public List<Transform> AllAnimals = new List<Transform>();
    public List<Transform> AnimalsNextPosition = new List<Transform>();
    public List<Vector3> AnimalsLastPosition = new List<Vector3>();
    public GameObject Stages;
    public float SpeedOfAnimals;
    int arrived, stage, stagescount, finalstage;
    public bool waitforsec;

    // Start is called before the first frame update
    void Start()
    {
        finalstage = Stages.transform.childCount - 1;
        waitforsec = false;
        for (int i = 0; i < AllAnimals.Count; i++)
        {
            AnimalsLastPosition.Add(AllAnimals[i].transform.position);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A press that is not over UI sets waitforsec, and only an arrival clears it. So one click
        // keeps the line moving until the leader reaches the stage.
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystem.current.IsPointerOverGameObject() != true)
            {
                waitforsec = true;
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (EventSystem.current.IsPointerOverGameObject() != true)
            {
                waitforsec = true;
            }
        }
        // The stage <= finalstage check keeps GetChild(stage) in range for the leader's target.
        if (waitforsec == true && stage <= finalstage)
        {
            // The exact z equality can hold because MoveTowards returns the target itself once the
            // remaining distance is within one step.
            if (AllAnimals.Count != 0 && AllAnimals[0].transform.position.z == Stages.transform.GetChild(stage).position.z)
            {
                waitforsec = false;
                // The last stage point is never shifted.
                if (stagescount != Stages.transform.childCount - 1)
                {
                    // Moves the current stage to x=0, y=0 and 0.4 nearer in z, e.g. (2,1,5) becomes
                    // (0,0,4.6).
                    Stages.transform.GetChild(stage).position = Stages.transform.GetChild(stage).position - new Vector3(Stages.transform.GetChild(stage).position.x, Stages.transform.GetChild(stage).position.y, 0.4f);
                }
                // arrived counts the animals already at this stage, so each new arrival goes after
                // them.
                AnimalsNextPosition.Insert(arrived, AllAnimals[0]);
                if (AnimalsNextPosition.Count != 0)
                {
                    AllAnimals[0].transform.Rotate(new Vector3(0f, 180f, 0f));
                }
                AllAnimals.Remove(AllAnimals[0]);
                arrived++;
            }
            OneClickRunAnimal();
        }
        // The same transforms come back in arrival order, so the first animal to arrive leads the
        // next stage.
        if (AllAnimals.Count == 0)
        {
            stage++;
            arrived = 0;
            for (int i = 0; i < AnimalsNextPosition.Count; i++)
            {
                AllAnimals.Insert(i, AnimalsNextPosition[i]);
            }
        }
        if (AllAnimals.Count == AnimalsNextPosition.Count)
        {
            // The swap finishes only when the last animal is within 0.5 units of the stage point
            // at stagescount.
            if (Vector3.Distance(AllAnimals[AllAnimals.Count - 1].transform.position, Stages.transform.GetChild(stagescount).position) < 0.5f)
            {
                stagescount += 1;
                Debug.Log("test");
                for (int i = 0; i < AllAnimals.Count; i++)
                {
                    AllAnimals[i].transform.Rotate(0f, 180f, 0f);
                }
                for (int i = 0; i < AnimalsNextPosition.Count; i++)
                {
                    AnimalsNextPosition.Clear();
                    AnimalsLastPosition.Clear();
                }
                // The saved positions are the animals' places at this stage, which the followers
                // then walk to.
                for (int i = 0; i < AllAnimals.Count; i++)
                {
                    AnimalsLastPosition.Insert(i, AllAnimals[i].transform.position);
                }
            }
        }
    }

    /// <summary>
    /// The animal at index i+1 steps toward saved position i. The leader keeps its x and y and
    /// moves only in z. For example, with SpeedOfAnimals 5 and a 0.02 s frame, each step is at most
    /// 0.1 units.
    /// </summary>
    public void OneClickRunAnimal()
    {
        for (int i = 0; i < AllAnimals.Count - 1; i++)
        {
            AllAnimals[i + 1].transform.position = Vector3.MoveTowards(AllAnimals[i + 1].transform.position, AnimalsLastPosition[i], SpeedOfAnimals * Time.deltaTime);
        }
        if (AllAnimals.Count != 0)
        {
            AllAnimals[0].transform.position = Vector3.MoveTowards(AllAnimals[0].transform.position, new Vector3(AllAnimals[0].transform.position.x, AllAnimals[0].transform.position.y, Stages.transform.GetChild(stage).transform.position.z), SpeedOfAnimals * Time.deltaTime);
        }
    }
}
