using UnityEngine;
using System;
using System.Collections.Generic;

//Makes the gameobject the script is attached run waypoints.
public class GOWayPointsRun : MonoBehaviour
{
    //........................Private Variables........................
    private Transform thisTransform;
    private CharacterController character;
    //........................Public Variables........................
    //The waypoint gameobject that holds all gameobjects as children in the scene as waypoints.
    public Transform wayPoints;
    //The complete array of waypoint gameobjects.
    private Transform[] waypoint;
    //The speed of patrolling.
    public float patrolSpeed = 3f;
    //To Loop the gameobject to infinitely run the waypoints.
    public bool loop = true;
    //Damping when the gameobject is looking/facing waypoints.
    public float dampingLook = 6f;
    //Pause time after reaching a waypoint.
    public float pauseDuration;
    //This is a timer runs per frame.
    private float curTime;
    //Starts the waypoints at whatever currentWaypoint is.
    private int currentWaypoint = 0;
    //Target to run after, could be player or other object depending on your setup.
    public Transform fps_transform;
    //If true, the target to run after is player.
    public bool isPlayer;

    void Awake()
    {
        thisTransform = transform;
        character = GetComponent<CharacterController>();
        //Call the function to gather all waypoints.
        waypoint = GetWayPointTransforms();
    }

    //........................Update Function........................
    void Update()
    {
        //Only do the patrol function if currentWaypoint does not exceed total waypoints.
        if (currentWaypoint < waypoint.Length)
        {
            Patrol();
        }
        //No more waypoints? Then Loop if loop is true, else do nothing.
        else if (loop)
        {
            // If there are no waypoints, this resets every frame and Patrol never runs.
            currentWaypoint = 0;
        }
    }

    void Patrol()
    {
        // Determine which waypoint to head to. We target the player's position, or the current waypoint's position.
        //If isPlayer is true, then default target will be the player, else it will be the current waypoint.
        var target = (isPlayer) ? fps_transform.position : waypoint[currentWaypoint].position;
        // The distance includes height, so a waypoint more than 0.5 above or below is never
        // reached.
        var heading = target - transform.position;

        //Check if its close to one of the waypoints, add 1 to the currentWaypoint to get the next one.
        if (heading.magnitude < 0.5f)
        {
            // curTime of 0 marks that no pause is running, so the arrival time is recorded only on
            // the first frame within range.
            if (curTime == 0)
            {
                curTime = Time.time;
            }

            // With pauseDuration at 0 the index advances on the same frame the character arrives.
            if (Time.time - curTime >= pauseDuration)
            {
                // Arriving near the player also advances the index, so a chase ends once the count
                // passes waypoint.Length unless loop resets it.
                currentWaypoint++;
                curTime = 0;
            }
        }
        else
        {
            //Look at the direction of the target.
            var rot = Quaternion.LookRotation(target - thisTransform.position);
            // With dampingLook 6 at 60 fps, t is about 0.1, turning roughly a tenth of the
            // remaining angle each frame.
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, rot, Time.deltaTime * dampingLook);
            //Move towards the target.
            character.Move(heading.normalized * patrolSpeed * Time.deltaTime);
        }
    }

    //Save the child gameobjects of the waypoint in the array.
    //So you can have as many waypoints as you like, and just set the root waypoint gameobject as child in the script's inspector window.
    Transform[] GetWayPointTransforms()
    {
        // GetComponentsInChildren returns the root and all nested descendants, which is why the
        // root is removed below.
        List<Transform> trans = new List<Transform>(wayPoints.gameObject.GetComponentsInChildren<Transform>());
        //Go through the array and put all childs to the array, except don't save the waypoint gameobject.
        // (Usually you wouldn't want the root waypoint object in that array)
        trans.Remove(wayPoints);
        //Sort the waypoints, this is important so the AI won't move through them randomly.
        // This way the AI will always run waypoints numerically from 1 to any number you set.
        // Every waypoint name must parse as an integer, or the sort below throws; numeric order
        // puts "10" after "9".
        trans.Sort(delegate (Transform a, Transform b) { return Convert.ToInt32(a.name).CompareTo(Convert.ToInt32(b.name)); });
        return trans.ToArray();
    }
}
