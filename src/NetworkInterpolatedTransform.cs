/*
 * Smooths a networked object's transform toward the positions and rotations received through Set.
 * Each update becomes a Dest. With usePath off, the Dest replaces the current target; with usePath
 * on, it joins a PATH queue that Update drains one point at a time as each point is reached.
 * Update moves toward the target at a speed that grows with the remaining distance. It snaps to
 * the target instead when the target is over 10 units away or the object is beyond the
 * quality-dependent range Far from the player. Set also adds up the distance moved while
 * UltrasInfo reports the object as not alive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mad;

public class NetworkInterpolatedTransform : MonoBehaviour
{
    public bool usePath = false;
    /// <summary>
    /// Holds one received sample: a position, a rotation and an int state that is forwarded to
    /// WOI.SA.SetState. Any field not given to a constructor keeps Vector3.zero,
    /// Quaternion.identity or 0.
    /// </summary>
    public class Dest
    {

        int _State = 0;
        Vector3 _Pos = Vector3.zero;
        Quaternion _Rot = Quaternion.identity;

        public Dest(Vector3 pos, Quaternion rot, int state)
        {
            Set(pos);
            Set(rot);
            Set(state);
        }

        public Dest(Vector3 pos, Quaternion rot)
        {
            Set(pos);
            Set(rot);
        }

        public Dest(int state)
        {
            Set(state);
        }

        public Dest(Vector3 pos)
        {
            Set(pos);
        }

        public Vector3 Pos { get { return _Pos; } }
        public Quaternion Rot { get { return _Rot; } }
        public int State { get { return _State; } }

        public void Set(Vector3 pos)
        {
            _Pos = pos;
        }
        public void Set(Quaternion rot)
        {
            _Rot = rot;
        }
        public void Set(int state)
        {
            _State = state;
        }

        public override string ToString()
        {
            return "Position: " + Pos.x.ToString("N2") + ", " + Pos.y.ToString("N2") + ", " + Pos.z.ToString("N2") + ", State: " + State;
        }
    }

    /// <summary>
    /// A FIFO of Dests that also tracks the total length of the legs between consecutive queued
    /// points. updatePosition uses that length as the catch-up distance.
    /// </summary>
    public class PATH
    {
        private Queue<Dest> points = new Queue<Dest>();

        private Dest lastPoint;
        private float _Distance = 0f;
        public void Enqueue(Dest d)
        {
            points.Enqueue(d);
            // Adds the leg from the previous tail, so the first point of an empty path adds
            // nothing. Queuing (0,0,0), (3,0,0) and (3,4,0) gives Distance 3 + 4 = 7.
            if (lastPoint != null) _Distance += Vector3.Distance(d.Pos, lastPoint.Pos);
            lastPoint = d;
        }

        public Dest Dequeue()
        {
            if (Count == 0) return null;
            Dest d = points.Dequeue();
            Dest peek = Peek();
            // Subtracts the leg from the removed point to the new head, and removing the last
            // point resets Distance to 0. Continuing the example, the first Dequeue leaves 4.
            if (d != null && peek != null)
                _Distance -= Vector3.Distance(d.Pos, peek.Pos);
            else
                _Distance = 0f;

            // Clearing lastPoint means the next Enqueue starts a fresh path, with no leg back to a
            // consumed point.
            if (Count == 0) lastPoint = null;
            return d;
        }

        public Dest Peek()
        {
            if (Count == 0) return null;
            return points.Peek();
        }

        public Dest Last()
        {
            return lastPoint;
        }

        public float Distance
        {
            get { return _Distance; }
        }
        public int Count
        {
            get
            {
                return points.Count;
            }
        }
    }

    public static float LAG = 0.0f;

    private static float DistanceTeleport = 10.0f;
    private static float DistanceNextStep = 0.0001f;

    /// <summary>
    /// Squared thresholds (100 for teleport, 1e-8 for reaching a point) let updatePosition compare
    /// sqrMagnitude without taking a square root.
    /// </summary>
    private static float SqrDistanceTeleport = DistanceTeleport * DistanceTeleport;
    private static float SqrDistanceNextStep = DistanceNextStep * DistanceNextStep;

    private PATH _PATH = new PATH();

    private Dest cDest;

    public static Spawner SPAWNER;

    private woInfo WOI;
    private UltrasInfo UI;
    public int PathCount;
    public Vector3 actualPos;
    public Vector3 lastPosFromServ;
    public Vector3 lastRotFromServ;
    /// <summary>
    /// A running total of the distance moved between server updates while not alive. It resets
    /// whenever the object is alive or inactive, and on re-enable.
    /// </summary>
    private float inDeadDistance = 0f;
    public float dis = 0f;

    private float Far;
    [HideInInspector]
    public Vector3 Velocity = new Vector3(0, 0, 0), AngularVelocity = new Vector3(0, 0, 0);
    private float sqrFar;
    private Vector3 lastPosition;

    public bool UpdatePosition = true;
    public bool UpdateRotation = true;
    public float Speed;

    public void Start()
    {
        UI = GetComponent<UltrasInfo>();
        WOI = GetComponent<woInfo>();
        if (SPAWNER == null) SPAWNER = Spawner.getInstance();
        lastPosFromServ = Pos;
        cDest = new Dest(Pos, Rot);

        // Each quality level adds 10 to Far, from 10 at level 0 to 60 at level 5. Levels outside
        // 0..5 leave Far at 0.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0: Far = 10.0f; break;
            case 1: Far = 20.0f; break;
            case 2: Far = 30.0f; break;
            case 3: Far = 40.0f; break;
            case 4: Far = 50.0f; break;
            case 5: Far = 60.0f; break;
        }
        sqrFar = Far * Far;
    }

    public Vector3 Pos
    {
        get { return transform.position; }
        set { transform.position = value; }
    }
    public Quaternion Rot
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public void Set(Vector3 pos, Quaternion rot, int state)
    {
        // Measures how far the local transform sits from the previous server position, before
        // lastPosFromServ is overwritten.
        dis = Vector3.Distance(lastPosFromServ, Pos);

        if (gameObject.activeSelf && UI != null && !UI.isLife)
        {
            inDeadDistance += dis;
            // After more than 15 accumulated units, removal is requested under the GameObject name
            // parsed as a short, so the name must parse or this throws. The request repeats on
            // later Set calls until inDeadDistance resets.
            if (inDeadDistance > 15f)
            {
                short wid = short.Parse(transform.name);
                SPAWNER.TimeToDie(wid);
            }
        }
        else
        {
            inDeadDistance = 0f;
        }
        actualPos = Pos;
        lastPosFromServ = pos;
        lastRotFromServ = rot.eulerAngles;

        Dest d = new Dest(pos, rot, state);

       
        
        if (UpdatePosition)
        {
            // For WOI.Type 4, a red debug cone is drawn one unit above each received position.
            if(WOI != null && WOI.Type == 4)
            {
                Vector3 p = new Vector3(pos.x, pos.y + 1f, pos.z);
                DebugExtension.DebugCone(p, new Vector3(0f, 2f, 0f), Color.red, 10f, 10f, true);
            }


            // WOI.Pos takes the server position immediately, even though the transform only
            // reaches it gradually.
            if (WOI != null) WOI.Pos = pos;
        }
        if (usePath)
        {
            lock (_PATH)
                _PATH.Enqueue(d);
        }
        else
        {
            // Without a path, the newest sample becomes the target and its state is applied at
            // once, not when the object arrives.
            cDest = d;
            if(WOI != null && WOI.SA != null)
                WOI.SA.SetState(cDest.State);
        }
    }

    void OnEnable()
    {
        // Re-enabling drops any queued path and targets the current pose, so points received
        // before disabling are not followed.
        lastPosition = transform.position;
        inDeadDistance = 0f;
        _PATH = new PATH();
        cDest = new Dest(Pos, Rot);
    }

    void Update()
    {
        updatePosition();
        updateRotation();
        PathCount = _PATH.Count;
    }
    private void updateRotation()
    {
        if (cDest == null) return;
        if (UpdateRotation)
        {
            // Each frame covers about 12 × deltaTime of the remaining rotation, for example 20% at
            // 60 fps.
            Rot = Quaternion.Lerp(Rot, cDest.Rot, Time.deltaTime * 12.0f);
        }
    }
    private void updatePosition()
    {
        float dist = (cDest.Pos - Pos).sqrMagnitude;
        if (_PATH.Count > 0)
        {
            // The next queued point is taken only once the current one is reached (within 0.0001
            // units). dist is then recomputed so that the checks below use the new target.
            if (cDest == null || dist <= SqrDistanceNextStep) //Jeœli jesteœmy w miejscu wiêcej, ni¿ na poprziednim przemieszczeniu
            {
                cDest = _PATH.Dequeue();
                dist = (cDest.Pos - Pos).sqrMagnitude;
                if(WOI != null && WOI.SA != null)
                    WOI.SA.SetState(cDest.State);
            }
        }
        if (cDest == null) return;

        if (dist > SqrDistanceTeleport) // Klient jest daleko od serwera, teleportujemy.
        {
            if (UpdatePosition) Pos = cDest.Pos;
            if (UpdateRotation) Rot = cDest.Rot;


            return;
        }

        // Compares the player position from Me.getPos() against the squared Far range.
        float distToMe = (Me.getPos() - Pos).sqrMagnitude;
        if (distToMe > sqrFar) // Obiekt jest daleko od gracza, teleportujemy.
        {
            if (UpdatePosition) Pos = cDest.Pos;
            if (UpdateRotation) Rot = cDest.Rot;

            return;
        }

        float speed = 2.5f;
        float sp = speed;
        float lenght = 0f;
        // With a path, the whole queued length sets the pace; otherwise the straight gap to the
        // target does.
        if (usePath && _PATH.Distance > 0)
        {
            lenght = _PATH.Distance;
        }
        else
        {
            lenght = Vector3.Distance(cDest.Pos, Pos);
        }
        // Sets a speed that covers the length in 0.1 s, with a floor of 2.5 units/s. A gap of 1
        // unit gives 10 units/s, while 0.2 units gives 2, which is raised to 2.5.
        sp = (lenght / 0.1f);
        if (sp < speed) sp = speed;
        if (UpdatePosition) Pos = Vector3.MoveTowards(Pos, cDest.Pos, sp * Time.deltaTime);


        if (WOI != null && WOI.Type == 4)
        {
            DebugExtension.DebugCone(Pos, new Vector3(0f, 2f, 0f), Color.green, 10f, 10f, true);
        }
    }
}
