/*
 * Moves and animates the player and hosts the shared pop-up messages and talk-box opening used by
 * NPC and pickup scripts. Each frame, Update derives canMove from the talk box and knock-back
 * state. playerMove then reads input and sets the walk, jump and fall flags, and
 * PlayerAnimController copies them into the Animator. Ground triggers reset the jump flags, and a
 * Die trigger moves the player to a fixed point. Most g* methods play a sound and hide a message
 * after msgTime, so callers activate the message first; gw shows its own message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    // Start is called before the first frame update

    public SpriteRenderer playerSpriteRend;
    public Animator playerAnim;
    public Rigidbody2D playerRigid;
    public BoxCollider2D groundTouchCheck;
    public TextBoxControl tbc;

    /// <summary>
    /// Seconds that each pop-up message stays visible before its coroutine hides it.
    /// </summary>
    public float msgTime;
    public float playerSpeed;
    public float jumpHeight;   
    public bool canJump;
    public bool canDoubleJump;
    public bool isProtein;
    private bool isWalking;
    private bool isJumping;
    private bool isFalling;
    private bool isDoubleJump;
    private bool doubleJumpFlag;
    private bool jumpFlag;
    private bool onGround;
    /// <summary>
    /// Set by TextBoxControl.bossTalk1 during its knock-back; it blocks movement until a ground
    /// trigger sees zero horizontal velocity.
    /// </summary>
    public bool isPushed;


    
    /// <summary>
    /// Recomputed at the start of every Update, so the assignment in OpenTalkBox only lasts for the
    /// rest of that frame.
    /// </summary>
    private bool canMove;
    

    public GameObject jumpun;
    public GameObject djun;
    public GameObject hoo;
    public GameObject prot;
    public GameObject tip;
    public GameObject start;
    public GameObject start2;
    public GameObject getWatert;

    public AudioSource itemsound;

    void Start()
    {
        canMove = true;
        canJump = false;
        canDoubleJump = false;
        tbc.isStorieEnds = true ;
        isProtein = false;
        isPushed = false;

        jumpun.gameObject.SetActive(false);
        djun.gameObject.SetActive(false);
        prot.gameObject.SetActive(false);
        tip.gameObject.SetActive(false);
        start.gameObject.SetActive(true);
        // Starts the intro chain: start hides after msgTime, then start2 appears and hides after
        // another msgTime.
        StartCoroutine(getStarted());
    }

    // Update is called once per frame
    void Update()
    {
        canMove = tbc.isStorieEnds && !isPushed;
        playerMove();
        PlayerAnimController();
    }

    private void playerMove()
    {
        if (!canMove)
            return;

        float x_axis = Input.GetAxisRaw("Horizontal");
        float y_axis = Input.GetAxisRaw("Vertical");

        // Space counts as up only on the frame it goes down, while the Vertical axis stays at 1
        // for as long as it is held.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            y_axis = 1f;
        }
 
        if (x_axis == 0)
        {
            isWalking = false;
        }
        else
        {
            isWalking = true;

            transform.position += new Vector3(x_axis, 0, 0) * playerSpeed * Time.deltaTime;

            // Moving left sets scale x to 1 and moving right sets -1; the scale changes only when
            // the direction differs from the current facing.
            if (x_axis == -1 && transform.localScale.x == -1)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
            else if (x_axis == 1 && transform.localScale.x == 1) 
            {
               transform.localScale = new Vector3(-1, 1, 1);
            }
        }

        if (y_axis == 1 && !isJumping)
        {
            
                // A ground jump needs ground contact, jumpFlag (set by releasing up while
                // grounded) and canJump from the jump pickup.
                if (onGround && jumpFlag)
                {
                     if (canJump)
                     {
                        jumpFlag = false;
                        doubleJumpFlag = false;
                        isJumping = true;
                        playerRigid.velocity = Vector2.up * jumpHeight;
                     }
                     
                }
            
        }

        if (isJumping && canDoubleJump)
        {
            // Up must be released once in the air before a second press can double jump, so
            // holding the key does not fire it at once.
            if (y_axis == 0 && doubleJumpFlag == false)
            {
                doubleJumpFlag = true;
            }


            // isDoubleJump allows one double jump per airtime; ground contact resets it.
            if (y_axis == 1 && doubleJumpFlag && isDoubleJump == false)
            {
                isDoubleJump = true;
                playerRigid.velocity = Vector2.up * jumpHeight;
                playerAnim.SetBool("isDoubleJump", true);
            }
        }
        

        // Because up must be released on the ground, holding it does not jump again on landing.
        if (onGround && y_axis != 1)
        {
            jumpFlag = true;
        }

        // Falling speed is capped at 50 downward; e.g. -63 becomes -50 with x kept. Falling also
        // counts as jumping and clears jumpFlag, so walking off a ledge cannot start a ground jump
        // in midair.
        if (playerRigid.velocity.y < 0 && !onGround)
        {
           
                if (playerRigid.velocity.y < -50)
                {
                    playerRigid.velocity = new Vector2(playerRigid.velocity.x, -50f);
                }

                isFalling = true;
                isJumping = true;
                jumpFlag = false;
        }
        else
        {
            isFalling = false;
        }
    }

    private void PlayerAnimController()
    {
        // DN follows isProtein, so the Animator sees whether the protein pickup was taken.
        playerAnim.SetBool("DN", isProtein);

        // Falling overrides jumping and walking, and jumping overrides walking.
        if (isFalling)
        {
            playerAnim.SetBool("isJumping", false);
            playerAnim.SetBool("isWalking", false);
            playerAnim.SetBool("isDoubleJump", false);
            playerAnim.SetBool("isFalling", true);
        }
        else
        {
            playerAnim.SetBool("isFalling", false);

            if (isJumping)
            {
                playerAnim.SetBool("isWalking", false);
                playerAnim.SetBool("isJumping", true);
            }
            else
            {
                playerAnim.SetBool("isJumping", false);
                playerAnim.SetBool("isWalking", isWalking);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Ground"))
        {
            

            // isPushed clears only once the knock-back has fully stopped horizontally while on
            // ground.
            if (playerRigid.velocity.x == 0)
            {
                isPushed = false;
            }

            onGround = true;
            isJumping = false;
            isFalling = false;
            isDoubleJump = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

       
         if (collision.CompareTag("Ground"))
         {
            
             if (playerRigid.velocity.x == 0)
            {
                isPushed = false;
            }
 
             onGround = true;
             isJumping = false;
             isFalling = false;
             isDoubleJump = false;
         }
 
         if (collision.CompareTag("Die"))
         {
            
             if (playerRigid.velocity.x == 0)
             {
                isPushed = false;
             }
 
             // A Die trigger puts the player back at a fixed position; velocity is left unchanged.
             transform.position = new Vector3(-20.3f, -3.575f, 0);
         }
         
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Ground"))
        {
            // Leaving any Ground trigger clears onGround, even when another is still touched;
            // OnTriggerStay2D sets it again on the next physics step.
            onGround = false;
        }
    }


    /// <summary>
    /// Hides all three portraits, shows the talk box and enables the portrait for the code given: 0
    /// flowerMan, 1 ccman, 2 boss; any other value shows none. Clearing isStorieEnds stops movement
    /// until TextBoxControl.EndTalk.
    /// </summary>
    public void OpenTalkBox(int portrait)
    {
        Debug.Log("OpenTalkBox");

        tbc.isStorieEnds = false;
        canMove = false;
        tbc.flowerMan.gameObject.SetActive(false);
        tbc.ccman.gameObject.SetActive(false);
        tbc.boss.gameObject.SetActive(false);

        tbc.gameObject.SetActive(true);
        
        if (portrait == 0)  //꽃 할머니
        {
            tbc.flowerMan.gameObject.SetActive(true);
        }
        if (portrait == 1)  //죄인
        {
            tbc.ccman.gameObject.SetActive(true);
        }

        if (portrait == 2)  //보스
        {
            tbc.boss.gameObject.SetActive(true);
        }


    }

    public void gj()
    {
        itemsound.Play();
        StartCoroutine(getJump());
    }

    public void gdj()
    {
        itemsound.Play();
        StartCoroutine(getdJump());
    }
    public void gh()
    {
        itemsound.Play();
        StartCoroutine(gethoo());
    }
    public void gp()
    {
        itemsound.Play();
        StartCoroutine(getProt());
    }
    public void gt()
    {
        itemsound.Play();
        StartCoroutine(getTip());
    }
    /// <summary>
    /// Unlike the others, this activates its own message and plays no sound.
    /// </summary>
    public void gw()
    {
        getWatert.SetActive(true);
        StartCoroutine(getWater());
    }
    
    /// <summary>
    /// Each of these coroutines waits msgTime, then hides one message.
    /// </summary>
    IEnumerator getJump()
    {
        yield return new WaitForSeconds(msgTime);
        jumpun.gameObject.SetActive(false);
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(msgTime);
        start2.SetActive(true);
        StartCoroutine(getStarted2());
    }

    IEnumerator getStarted()
    {
        yield return new WaitForSeconds(msgTime);
        start.gameObject.SetActive(false);
        StartCoroutine(wait());
    }

    IEnumerator getWater()
    {
        yield return new WaitForSeconds(msgTime);
        getWatert.gameObject.SetActive(false);
    }

    IEnumerator getStarted2()
    {
        yield return new WaitForSeconds(msgTime);
        start2.gameObject.SetActive(false);
    }

    IEnumerator getdJump()
    {
        yield return new WaitForSeconds(msgTime);
        djun.gameObject.SetActive(false);
    }

    IEnumerator gethoo()
    {
        yield return new WaitForSeconds(msgTime);
        hoo.gameObject.SetActive(false);
    }

    IEnumerator getProt()
    {
        yield return new WaitForSeconds(msgTime);
        prot.gameObject.SetActive(false);
    }

    IEnumerator getTip()
    {
        yield return new WaitForSeconds(msgTime);
        tip.gameObject.SetActive(false);
    }
}
