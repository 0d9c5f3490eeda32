/*
 * Moves a clicked-to character with a NavMeshAgent while Animator root motion supplies the actual
 * movement. Each Update picks a stopping distance depending on whether this object is
 * walkmaster.oactivepc. A Fire1 click then chooses a target through SetDestination, and
 * SetupAgentLocomotion turns the agent's desired velocity into speed and heading for Locomotion.
 * OnAnimatorMove feeds the animation's motion back into the agent. Static walkmaster fields and
 * the static bconvogoing flag are shared by every instance. Start must run first, and ocontrol
 * must carry walkmaster and statemachinedialogue components.
 */
using UnityEngine;
using System.Collections;

public class modAgent : MonoBehaviour
{
    public GameObject particle;
    protected NavMeshAgent agent;
    protected Animator animator;
    protected Locomotion locomotion;
    protected Object particleClone;

    public GameObject ocontrol;
    private walkmaster walkscript;
    private statemachinedialogue talkscript;
    private bool bismoving;
    private bool bisfollowing;
    public bool bisconvoapproach;
    public GameObject oconvo;
    /// <summary>
    /// Static, so one flag serves all agents, and each agent's Start resets it to false; while it
    /// is true, clicks and conversation starts are ignored.
    /// </summary>
    public static bool bconvogoing;
    public bool bconvoongoingcheck;

    // Use this for initialization
    void Start()
    {

        agent = GetComponent<NavMeshAgent>();
        // Facing comes from the animator's root rotation in OnAnimatorMove rather than from the
        // agent.
        agent.updateRotation = false; ;
        animator = GetComponent<Animator>();
        locomotion = new Locomotion(animator);
        particleClone = null;



        bismoving = false;
        bisfollowing = false;
        bisconvoapproach = false;
        bconvogoing = false;
        walkscript = ocontrol.GetComponent<walkmaster>();
        talkscript = ocontrol.GetComponent<statemachinedialogue>();
    }


    protected void SetDestination()
    {

  

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 100);

        RaycastHit hit;
        hit = new RaycastHit();

        RaycastHit hitpc;
        hitpc = new RaycastHit();
        RaycastHit hitconvo;
        hitconvo = new RaycastHit();
        bool bhitpc = false;
        bool bhit = false;
        bool bhitconvo = false;
        // Every hit along the ray is checked, and the last hit of each kind wins. An NPC-tagged
        // collider skips the Terrain name check because of the else.
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit temp = hits[i];
            print("CHECKING RAY HIT, " + temp.collider.gameObject.tag + "   " + temp.collider.name);
            if (temp.collider.gameObject.tag == "PC")
            {
                bhitpc = true;
                hitpc = temp;
            }
            if (temp.collider.gameObject.tag == "NPC")
            {
                bhitconvo = true;
                hitconvo = temp;
                oconvo = temp.collider.gameObject;
   
            }else
            if (temp.collider.name == "Terrain")
            {
                bhit = true;
                hit = temp;
            }
        }

        // The order of checks sets priority: an NPC first, then PC selection, then terrain. NPC
        // and terrain moves are blocked while walkmaster.bisOver is true.
        if(bhitconvo == true && !walkmaster.bisOver)
        {
            bisconvoapproach = true;
            // The old marker is removed first, so at most one click marker exists.
            if (particleClone != null)
            {   
                Destroy(particleClone);
                particleClone = null;
            }
            Quaternion rot = new Quaternion();
            rot.SetLookRotation(hitconvo.normal, Vector3.forward);                      
            particleClone = Instantiate(particle, hitconvo.point, rot);
            // The NPC must have a child named pcposition, because the agent walks to that spot
            // rather than to the NPC.
            Transform pc_pos =  oconvo.transform.Find("pcposition");
            agent.destination = pc_pos.position;
        }
            else
        if (bhitpc == true)
        {
            walkscript.selectpc(hitpc.transform.gameObject);
        }
            else
        if (bhit == true && walkmaster.bisOver == false)     
        {
            if (particleClone != null)
            {
                Destroy(particleClone);
                particleClone = null;
            }
            Quaternion rot = new Quaternion();
            rot.SetLookRotation(hit.normal, Vector3.forward);

            particleClone = Instantiate(particle, hit.point, rot);
            agent.destination = hit.point;
            bisconvoapproach = false;
        }





    }

 



    public void extramoves(Transform tdestination)
    {
        // A zero stopping distance makes the agent go right onto the given position.
        agent.stoppingDistance = 0f;
        agent.destination = tdestination.position;
        if (particleClone != null)
        {
            Destroy(particleClone);
        }
        particleClone = Instantiate(particle, tdestination.position, Quaternion.identity);
       
    }


    protected void SetupAgentLocomotion()
    {

        // On arrival the animation stops and the path is cleared. While oconvo is set, the
        // character also turns to match pcposition's rotation.
        if (AgentDone())
        {
            locomotion.Do(0f, 0f);
            bismoving = false;
            agent.ResetPath();
            if (oconvo)
            {
                Transform pc_pos = oconvo.transform.Find("pcposition");
                gameObject.transform.rotation = pc_pos.transform.rotation;
            }
            if (particleClone != null)
            {
                Destroy(particleClone);
                particleClone = null;
            }

        }
        else
        {
            float speed = agent.desiredVelocity.magnitude;
            // The desired velocity is put into the character's local space, so the angle is
            // relative to its facing. For example, local (1, 0, 1) gives Atan2(1, 1), which is 45
            // degrees to the right.
            Vector3 velocity = Quaternion.Inverse(transform.rotation) * agent.desiredVelocity;

            float angle = Mathf.Atan2(velocity.x, velocity.z) * 180.0f / 3.14159f;
            locomotion.Do(speed, angle);
            bismoving = true;

        }

    }

    void OnAnimatorMove()
    {

        agent.velocity = animator.deltaPosition / Time.deltaTime;

        transform.rotation = animator.rootRotation;
    }

    protected bool AgentDone()
    {
        // Remaining distance is only checked once no path is still being computed.
        return !agent.pathPending && AgentStopping();
    }

    protected bool AgentStopping()
    {
        return agent.remainingDistance <= agent.stoppingDistance;
    }


    public void walktalkgestures(int igesture, float fendtime)
    {
        animator.SetInteger("Gesture", igesture);
        // The Gesture parameter goes back to 0 after fendtime seconds.
        StartCoroutine(animend(fendtime));
    }

    IEnumerator animend(float fendtime)
    {
        yield return new WaitForSeconds(fendtime);
        animator.SetInteger("Gesture", 0);
    }

    void Update()
    {

        if( bisconvoapproach == true)
        {
            // The active PC stops exactly at the target, while others stop 3 to 7 units away. The
            // integer Random.Range excludes 8, and the value is re-rolled every frame during the
            // approach.
            if(walkmaster.oactivepc == this.gameObject)
            agent.stoppingDistance = 0f;
            else
            agent.stoppingDistance = (float)Random.Range(3, 8);

            bisfollowing = true;
            // The approach ends within 1 unit, and only the active PC starts the conversation.
            if(agent.remainingDistance <= 1f && bconvogoing ==false)
            {
                
                bisconvoapproach = false;
              
                if(walkmaster.oactivepc == this.gameObject)
                    talkscript.convogo(oconvo);
            }   
        }
            else
        if(walkmaster.oactivepc == this.gameObject)
        {
            agent.stoppingDistance = 0f;
            bisfollowing = false;
        }
          else
        if(bisfollowing == false)
        {
            // Followers pick a distance from 2 to 7 once. They keep it until they become active,
            // which clears bisfollowing.
            agent.stoppingDistance = (float)Random.Range(2, 8);
            bisfollowing = true;
        }



        // Every agent with this script handles the click itself.
        if (Input.GetButtonDown("Fire1") && bconvogoing == false)
        {
            SetDestination();
            
        }


        SetupAgentLocomotion();
    }
}
