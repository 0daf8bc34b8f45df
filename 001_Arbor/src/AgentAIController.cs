/*
 * Steers an animated character along a NavMeshAgent path while the agent never moves or turns the
 * transform itself. Each update syncs the agent to the body, re-paths if the target moved, and
 * drives Locomotion with a speed and a turn taken from a child AgentDesCheck's yaw. Within
 * stopping distance it halts and, if the target has an IWayPoint, moves on to its NextTarget.
 */
using UnityEngine;
using UnityEngine.AI;
using MalbersAnimations.Events;
using MalbersAnimations.Utilities;
using MalbersAnimations;

public class AgentAIController : UpdateFromEx {

    #region Variables

    NavMeshAgent agent;
    /// <summary>
    /// Found among this object and its children on first use, then cached.
    /// </summary>
    public NavMeshAgent Agent => agent ? agent : agent = GetComponentInChildren<NavMeshAgent>();
    Locomotion locomotion;

    #endregion

    [SerializeField]
    float stoppingDistance = 0.6f;

    [SerializeField]
    float moveSpeed = 1.0f;

    [SerializeField]
    float angleAdjustment = 1.0f;

    bool isFlyingOffMesh;

  


    void Start()
    {
        StartAgent();
        
    }

    void StartAgent()
    {
        _adc = transform.GetComponentInChildren<AgentDesCheck>(); //Get the AgentDesChecker

        locomotion = new Locomotion(GetComponent<Animator>());

        // Only the animation moves the body; the agent is kept for path planning and its desired
        // direction.
        Agent.autoTraverseOffMeshLink = false; 
        Agent.updateRotation = false;
        Agent.updatePosition = false;
        Agent.stoppingDistance = StoppingDistance;


        SetTarget(target);

    }

    public Transform target;
    MWayPoint isWayPoint;
    IWayPoint NextWayPoint;

    protected Vector3 TargetLastPosition = Vector3.zero;
    protected Vector3 targetPosition = Vector3.zero;


    public void SetTarget(Transform target)
    {
        if (target == null) return;

        this.target = target;
        targetPosition = target.position;
        isWayPoint = target.GetComponent<MWayPoint>();
        NextWayPoint = target.GetComponent<IWayPoint>();
        // A waypoint's own stopping distance overrides the current one; the property setter also
        // copies it to the agent.
        StoppingDistance = NextWayPoint != null ? NextWayPoint.StoppingDistance : StoppingDistance;


        if (Agent.isOnNavMesh == false) return;
        Agent.enabled = true;

        Agent.SetDestination(targetPosition);
        Agent.isStopped = false;
    }

    public bool TargetisMoving
    {
        get
        {
            if (target != null)
                return (target.position - TargetLastPosition).magnitude > 0.001f;
            else return false;
        }
    }



    public float StoppingDistance
    {
        get { return stoppingDistance; }
        set { Agent.stoppingDistance = stoppingDistance = value; }
    }

    public override void UpdateMe() { updateAgent(); }


    void updateAgent()  //Move the Agent and the animation
    {
       
        // With updatePosition off, the agent's simulated position is pulled to where the animation
        // left the body, so remainingDistance is measured from there.
        Agent.nextPosition = transform.position;

      
        if (isFlyingOffMesh) return;


        if (target)
        {
            if (TargetisMoving)
                UpdateTargetTransform();

            TargetLastPosition = target.position; //Save the last transform in case the thransform has moved and is not on the agent
        }
       

        RemainingDistance = Agent.remainingDistance;

        if (RemainingDistance > StoppingDistance) //Move if the distance to the target is greater than the Stopping distance
        {
            float z = _adc.transform.localEulerAngles.y; //Current Vector ANgle of the DesChecker
            // Local yaw runs 0 to 360; folding gives a signed turn, so 350 becomes -10 while 30
            // stays 30, then it is divided by angleAdjustment.
            if (z >= 180) z -= 360;                     //this is required to get the correction in the XY and Y form

            locomotion.Do(moveSpeed, z / angleAdjustment);

        }
        else
        {
            targetPosition = Vector3.zero;
            locomotion.Do(0, 0);
            Agent.isStopped = true;
            // Only a target with an IWayPoint restarts the agent through SetTarget; otherwise it
            // stays stopped.
            SetNextTarget();
        }
    }


    private AgentDesCheck _adc;
    float RemainingDistance;


    public float GetAim(Vector2 p1, Vector2 p2)
    {
        float y = p2.y - p1.y;
        float x = p2.x - p1.x;

        // Angle in degrees of the line from p1 to p2 against the x axis: (0,0) to (0,1) gives 90.
        return Mathf.Atan2(y, x) * Mathf.Rad2Deg;

    }

    /// <summary>
    /// Tells the agent what is its next target
    /// </summary>
    
    public virtual void UpdateTargetTransform()
    {
        if (Agent.isOnNavMesh == false) return;
        if (target == null) return;

        targetPosition = target.position;
        Agent.SetDestination(targetPosition);

        if (Agent.isStopped)
            Agent.isStopped = false;
    }


    void SetNextTarget()
    {
        if (NextWayPoint != null)
            SetTarget(NextWayPoint.NextTarget);
    }
}
