/*
 * Drives a 2D player character. Keyboard and joystick input move it and make it jump, and
 * LateUpdate keeps the main camera on its x position. Trigger and collision callbacks collect
 * coins, start timed power-ups, finish the level or kill the player. Update runs three per-frame
 * countdowns that end the power-ups started in OnCollisionEnter2D, and OnTriggerEnter2D resets the
 * jump counter. Mana, score and the level-progress string in PlayerPrefs change as events happen,
 * and NumText components show the numbers. Once isDie is set, movement, jumping, mana spending and
 * camera following all stop.
 */
using System.Text;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private Animator anima;
    public GameObject winPanel;
    public GameObject textScore;
    public GameObject textScore1;
    public GameObject losePanel;
    public GameObject headPlayer;
    public GameObject amor;
    public GameObject nam;
    public GameObject text_mana;
    public GameObject item_cl;
    public GameObject item_giay;
    public GameObject item_p;
    public AudioSource background_sound;
    public AudioClip die_sound;
    public Sprite spr_die;

    /// <summary>
    /// Static, so this value, score, count_die and the other static fields belong to the class
    /// rather than to this object and outlive a reload of the scene.
    /// </summary>
    public static bool isMoveCamera;
    public int count;
    public int mana;
    public static int score;
    public static int count_die;
    public static  int max_mana;
    public static  int so_hop;

    private bool isDie;
    private bool canMove;
    public bool isSuper;
    private float valueX;
    private float valueY;

    /// <summary>
    /// Power-up countdowns measured in frames. Each Update subtracts Time.timeScale, so at scale 1
    /// a value of 600 lasts 600 frames, and they stay frozen while timeScale is 0.
    /// </summary>
    private float time_cl;
    private float time_g;
    private float time_p;

    /// <summary>
    /// Durations copied into the countdowns when a power-up is picked up. This class only reads
    /// them.
    /// </summary>
    public static int time_baove;
    public static int time_nhay;
    public static int time_cuongluc;

    /// <summary>
    /// Used both as the fixed step per arrow-key press and as the joystick velocity multiplier.
    /// </summary>
    private float speed = 0.03f;
    private float jump = 5.3f;
    /// <summary>
    /// Jumps allowed before count is reset. The item_g pickup raises it to 2 until time_g runs out.
    /// </summary>
    private int default_num_jump = 1;
    private int mana_dat_nam;

    public bool facingRight = true;

    // Use this for initialization
    void Start()
    {
        isMoveCamera = true;
        anima = GetComponent<Animator>();

        // The three item icons stay frozen until their countdown drops to 500.
        item_cl.GetComponent<Animator>().speed = 0;
        item_giay.GetComponent<Animator>().speed = 0;
        item_p.GetComponent<Animator>().speed = 0;
        
        gameObject.layer = LayerMask.NameToLayer("layerPlayer");
        NumText t = text_mana.GetComponent<NumText>();
        
        mana_dat_nam = 35;
        // The player starts each scene with full mana, and the label shows it.
        mana = max_mana;
        t.UpdateMana(max_mana);

        NumText s = textScore1.GetComponent<NumText>();
        s.UpdateMana(score);

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }
        if (BackGround.isStartGame)
        {
        }

        if (item_cl.activeSelf)
        {
            // At 500 or below the icon animator starts. At 0 or below the icon hides and isSuper
            // is cleared.
            time_cl = time_cl - Time.timeScale;
            if (time_cl <= 500)
            {
                item_cl.GetComponent<Animator>().speed = 1;
            }
            if (time_cl <= 0)
            {
                item_cl.SetActive(false);
                isSuper = false;
            }
        }

        //item shoe
        if (item_giay.activeSelf)
        {
            time_g = time_g - Time.timeScale;
            if (time_g <= 500)
            {
                item_giay.GetComponent<Animator>().speed = 1;
              
            }
            if (time_g <= 0)
            {
                item_giay.SetActive(false);
                // Puts the jump limit back to one when the time_g countdown ends.
                default_num_jump = 1;
            }
        }

        //item P
        if (amor.activeSelf)
        {
            // This countdown runs while amor is active rather than while the icon is, and ending
            // it hides both objects.
            time_p = time_p - Time.timeScale;
            if (time_p <= 500)
            {
                item_p.GetComponent<Animator>().speed = 1;
            }
            if (time_p <= 0)
            {
                item_p.SetActive(false);             
                amor.SetActive(false);
            }
        }
    }

    private void LateUpdate()
    {
        if (isMoveCamera && !isDie)
        {
            // Only x follows the player, so the camera's height and depth stay fixed.
            Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
    }

    void On_JoystickMoveEnd(MovingJoystick move)
    {

    }

    void On_JoystickMoveStart(MovingJoystick move)
    {
    }

    void On_JoystickMove(MovingJoystick move)
    {
        if (!isDie)
        {
            valueX = move.joystickAxis.x;
            valueY = move.joystickAxis.y;

            // An x of exactly 0 counts as facing left. For example, axis x = 0 sets facingRight
            // false and flips the sprite.
            if (valueX > 0)
            {
                facingRight = true;

            }
            else
            {
                facingRight = false;
            }

            Flip();
            // Horizontal speed is the axis times speed. For example, x = 0.5 gives 0.5 × 0.03 =
            // 0.015, and vertical velocity is kept.
            GetComponent<Rigidbody2D>().velocity = new Vector2(valueX * speed, GetComponent<Rigidbody2D>().velocity.y);
        }
    }
    void Jump()
    {
        // count rises by one per jump and is only reset in the final else branch of
        // OnTriggerEnter2D. With the limit at 1, a second Space press before that reset does
        // nothing.
        if (!isDie && count < default_num_jump)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jump);
            count++;
            GetComponent<AudioSource>().Play();
        }
    }
    void MoveLeft()
    {
        facingRight = false;
        Flip();
        valueX = -1;
        // GetKeyDown fires once per press, so each press moves the player 0.03 units. isMove is
        // set true here and only StopMove clears it.
        transform.position += Vector3.left * speed;
        anima.SetBool("isMove", true);
    }

    void MoveRight()
    {
        facingRight = true;
        Flip();
        valueX = 1;
        transform.position += Vector3.right * speed;
        anima.SetBool("isMove", true);
    }

    void StopMove()
    {
        anima.SetBool("isMove", false);
    }

    void DatNam()
    {
        // Spends 35 mana to spawn nam 0.2 units to the facing side. For example, 40 mana leaves 5,
        // while 34 mana spawns nothing.
        if (!isDie && mana >= mana_dat_nam)
        {
            mana = mana - mana_dat_nam;
            NumText t = text_mana.GetComponent<NumText>();
            t.UpdateMana(mana);
            
            if (facingRight)
            {
                Instantiate(nam, new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z), Quaternion.identity);
            }else
            {
                Instantiate(nam, new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z), Quaternion.identity);

            }
           
        }
    }

    public void UpdateTextMana()
    {
        NumText t = text_mana.GetComponent<NumText>();
        t.UpdateMana(mana);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag.Equals("Coin"))
        {
            SpriteRenderer sr = other.gameObject.GetComponent<SpriteRenderer>();
            // A null sprite marks a coin as already taken, so repeated triggers on it add nothing.
            if (sr.sprite!=null)
            {
                other.GetComponent<AudioSource>().Play();
                score += 10;
                NumText t = textScore1.GetComponent<NumText>();
                t.UpdateScore(1);
                sr.sprite = null;
                // Mana is capped at max_mana. For example, 98 + 5 becomes 100 when max_mana is
                // 100.
                mana += 5;
                if (mana > max_mana)
                {
                    mana = max_mana;
                }
                NumText t1 = text_mana.GetComponent<NumText>();
                
                t1.UpdateMana(mana);
            }
        }
        else if (other.gameObject.tag.Equals("CheckWin"))
        {
            // Reads the progress string, falling back to the literal default. It sets the
            // character at currentLevel + 1 to '1' and saves the string back.
            string title = PlayerPrefs.GetString("Level","100000000000000000");
            StringBuilder sb = new StringBuilder(title);

            sb[ChonLevel.currentLevel + 1] = '1';

            title = sb.ToString();

            print(title);

            PlayerPrefs.SetString("Level", title);

            // A timeScale of 0 halts physics and also freezes the Update countdowns while the win
            // panel shows.
            Time.timeScale = 0;
            winPanel.SetActive(true);

            NumText t = textScore.GetComponent<NumText>();
            t.UpdateScore(0);

            textScore1.SetActive(false);
        }
        else if (other.gameObject.tag.Equals("end_point"))
        {
            // Does the same as CheckWin, and also plays the end point's sound and stops the
            // background music.
            other.GetComponent<AudioSource>().Play();
            background_sound.Stop();

            string title = PlayerPrefs.GetString("Level", "100000000000000000");
            StringBuilder sb = new StringBuilder(title);

            sb[ChonLevel.currentLevel + 1] = '1';

            title = sb.ToString();

            print(title);

            PlayerPrefs.SetString("Level", title);

            Time.timeScale = 0;
            winPanel.SetActive(true);

            NumText t = textScore.GetComponent<NumText>();
            t.UpdateScore(0);

            textScore1.SetActive(false);
        }
        else if (other.gameObject.tag.Equals("CheckDie"))
        {
            // Unlike the win branches, this does not change timeScale.
            losePanel.SetActive(true);

            NumText t = textScore.GetComponent<NumText>();
            t.UpdateScore(0);



            textScore1.SetActive(false);
        }
       

        else   
        {
            // A trigger with any other tag resets the jump counter, so jumping becomes possible
            // again.
            count = 0;
        }

    }
    void OnTriggerStay2D(Collider2D other)
    {
        
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Monster") || other.gameObject.tag.Equals("CheckDie") || other.gameObject.tag.Equals("Dan"))
        {
            // Armor absorbs a single hit. Its countdown is zeroed so that Update does not run it
            // again.
            if (amor.activeSelf)
            {
                amor.SetActive(false);
                item_p.SetActive(false);
                time_p = 0;
            }else
            {
                // Setting isDie blocks input, jumping and camera follow. The upward velocity makes
                // the player bounce before falling.
                isDie = true;             
               gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jump);
                // With both colliders removed, the body no longer collides or triggers.
                Destroy(gameObject.GetComponent<BoxCollider2D>());
              
                Destroy(headPlayer.gameObject.GetComponent<BoxCollider2D>());
                gameObject.GetComponent<Animator>().speed = 0;
                gameObject.GetComponent<AudioSource>().clip = die_sound;
                gameObject.GetComponent<AudioSource>().Play();

                Destroy(text_mana);

                background_sound.Stop();

                if (count_die % 1 == 0)
                {
                    string zoneId = null;

                    UnityAdsHelper.ShowAd(zoneId, null, null, null, null);
                }
                // Counts deaths across scenes, because the field is static.
                count_die++;
            }
        }
        else if (other.gameObject.tag.Equals("item_p"))
        {
            if(!amor.activeSelf)
            {
                amor.SetActive(true);

            }
            // Picking the item up again refills time_p to its full duration rather than adding to
            // what is left.
            time_p = time_baove;
            item_p.SetActive(true);
            item_p.GetComponent<Animator>().speed = 0;
            // The sound plays on the parent, because the picked object is destroyed on the next
            // line.
            other.gameObject.transform.parent.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

        }
        else if (other.gameObject.tag.Equals("item_cl"))
        {
            time_cl = time_cuongluc;
            item_cl.SetActive(true);
            item_cl.GetComponent<Animator>().speed = 0;
            isSuper = true;
            other.gameObject.transform.parent.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);
        }
        else if (other.gameObject.tag.Equals("item_g"))
        {
            // The jump limit and time_g are reset on every pickup, so repeat pickups refresh the
            // time rather than stack.
            default_num_jump = 2;
            time_g = time_nhay;
            item_giay.SetActive(true);
            item_giay.GetComponent<Animator>().speed = 0;
            other.gameObject.transform.parent.GetComponent<AudioSource>().Play();
            Destroy(other.gameObject);

        }

    }

    private void Flip()
    {

        // Scale x is forced to ±0.5, so any other horizontal scale set on the object is
        // overwritten.
        if (facingRight)
        {
            Vector3 scale = transform.localScale;
            scale.x = 0.5f;
            transform.localScale = scale;
        }
        else
        {
            Vector3 scale = transform.localScale;
            scale.x = -0.5f;
            transform.localScale = scale;
        }
    }
}
