/*
 * Drives an avatar from the move joystick through a CharacterController: each frame Update turns
 * the stick into a camera-relative ground direction and Move steps the character that way. While
 * the stick is held it plays a looping move clip, and when the stick is released it switches back
 * to a looping idle clip. Both clips are chosen by name in Start. Start also makes the meshes
 * see-through by halving the alpha of each non-particle material. Before that, any opaque shader
 * is swapped for a transparent one. needToJoyStop is set while the stick is held, so the first
 * centred frame calls FinishMove exactly once.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class AvatarState : MonoBehaviour
{
    CharacterController character;
    Vector3 movement;
    Transform trans;
    Vector3 targetLocation;
    float fMoveSpeed = 5f;
    bool isMoving;
    bool needToJoyStop = false;

    string Animation_Idle;
    string Animation_Move;

    static string[] COLOR_PROPERTY = new string[] { "_Color", "_MainColor", "_Tint Color", "_TintColor" };

    void Start()
    {
        trans = transform;
        character = GetComponent<CharacterController>();
        // A 90 degree slope limit lets the controller walk up any slope it touches.
        character.slopeLimit = 90f;

        this.gameObject.layer = 8;//角色层
     
        if (animation != null)
        {

            foreach (AnimationState clip in animation)
            {
                string name = clip.name;
                //找出idle动作
                if (name.Contains("paobu2"))
                {
                    Animation_Move = name;
                    clip.wrapMode = WrapMode.Loop;
                }
                else if (name.Contains("daiji1"))
                {
                    Animation_Idle = name;
                    clip.wrapMode = WrapMode.Loop;
                }
            }
            // The idle clip starts only when an Animation component exists.
            Idle();
        }

        Renderer[] renders = transform.GetComponentsInChildren<Renderer>();
        // Returning here also skips removing the "xy" child below.
        if(renders == null || renders.Length <= 0 )
            return;
        
        Transform ind = trans.FindChild("xy");
        if(ind != null)
        {
            // Detaching first takes the child out of the hierarchy at once, because Destroy only
            // takes effect at the end of the frame.
            ind.parent = null ;
            Destroy(ind.gameObject) ;
        }
        
        for	(int i = 0;i < renders.Length; i++)
        {
            // Particle renderers keep their materials and colours unchanged.
            if (renders[i] is ParticleSystemRenderer)
            {
                continue;
            }
            
            // Renderer.materials hands back per-renderer instances, so these edits do not reach
            // shared material assets.
            Material[] mats = renders[i].materials;
            
            if(mats == null)
                continue;
            
            for (int j=0; j<mats.Length; j++)
            {
                string strShaderName = mats[j].shader.name;
                strShaderName = strShaderName.ToLower();
                string strProName = string.Empty;

                // The shader name is lower-cased first, so the test ignores case.
                if ( !strShaderName.Contains("transparent" ) && !strShaderName.Contains("alpha" ) )
                {
                    mats[j].shader = Shader.Find("TalraLia/Transparent/RimLight");
                    strProName = "_MainColor";					
                }
                else
                {
                    // The first property in COLOR_PROPERTY order that the material has is the one
                    // used.
                    for (int k = 0; k < COLOR_PROPERTY.Length; k++)
                    {
                        if (mats[j].HasProperty(COLOR_PROPERTY[k]))
                        {
                            strProName = COLOR_PROPERTY[k];
                            break;
                        }
                    }
                }

                // A material that has none of the listed colour properties is left as it is.
                if (strProName != string.Empty )
                {
                    Color cl = mats[j].GetColor(strProName);
                    cl.a = 0.5f;
                    mats[j].SetColor(strProName,cl) ;
                }
            }
        }
    }

    void Update()
    {
        // A dead zone of 0.01 on each axis counts as a centred stick.
        if (Mathf.Abs(InputManager.moveJoystick.position.x) < 0.01 && Mathf.Abs(InputManager.moveJoystick.position.y) < 0.01)
        {
            if (needToJoyStop)
            {
                FinishMove();
                needToJoyStop = false;
            }
            return;
        }
        //calculate moving direction
        movement = Control.sceneManager.mainCameraScript.transform.TransformDirection(new Vector3(InputManager.moveJoystick.position.x, 0, InputManager.moveJoystick.position.y));
        // The camera-space direction is flattened onto the ground plane and then normalised, so a
        // camera tilted down still gives full-speed horizontal movement.
        movement.y = 0f;
        movement.Normalize();

        needToJoyStop = true;
        // The target is always 5 units ahead, so Move's stop check does not fire while the stick
        // is held; only the direction matters here.
        targetLocation = trans.position + movement * 5f;
        Move(targetLocation);
    }

    void Move(Vector3 targetPos)
    {
        // isMoving stops the move clip from restarting every frame; only FinishMove clears it.
        if (!isMoving)
        {
            isMoving = true;
            if (animation != null && Animation_Move != string.Empty)
            {
                animation.Play(Animation_Move);
            }
        }
        targetLocation = targetPos;

        //calculate moving direction
        movement = targetLocation - trans.position;
        movement.y = 0f;
        // A squared distance of 0.1 or less means the target is within about 0.32 units.
        if (movement.sqrMagnitude <= 0.1f)
        {
            Idle();
            return;
        }
        trans.forward = movement;
        // With fMoveSpeed 5 the step is (5 * direction + Physics.gravity) * deltaTime. Gravity is
        // applied as a constant velocity each frame, which keeps the controller pressed down.
        movement = movement.normalized * fMoveSpeed;
        movement += Physics.gravity;
        movement *= Time.deltaTime;
        character.Move(movement);
    }

    void FinishMove()
    {
        isMoving = false;
        Idle();
    }
    void Idle()
    {
        if (animation != null && Animation_Idle != string.Empty)
        {
            animation.Play(Animation_Idle);
        }
    }
    public void InitData(float speed)
    {
        // Speed is scaled by 1.5, so InitData(4) gives a move speed of 6.
        fMoveSpeed = speed * 1.5f;
    }
}
