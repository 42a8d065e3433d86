/*
 * Runs the player: FixedUpdate reads keys and mouse to shoot, aim and take the dodge, or push in
 * one of eight directions, while Update handles the pause key. Contact with enemies or enemy
 * bullets costs one health at most once every two seconds, updates the heart display and, at zero,
 * plays a death effect before the death screen. The dodge uses Dodge for aiming and teleporting
 * and DodgeDisplay for a four-second icon fade matching its cooldown. Input is ignored while the
 * camera's playerCanMove is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public ParticleSystem deathEffect;
    private float moveSpeed = 50;
    EnemyCollision enemyCollision = new EnemyCollision();
    Health health = new Health();
    [SerializeField] HealthDisplay healthDisplay = new HealthDisplay();
    [SerializeField] DodgeDisplay dodgeDisplay = new DodgeDisplay();
    [SerializeField] DeathScreen menuManager = new DeathScreen();
    CameraFollow cam;
    Rigidbody2D rb2D;
    Dodge ability;
    PlayerShoot shoot;
    PlayerRotation rotate;

    /// <summary>
    /// Seconds since the last dodge; a dodge needs at least 4.
    /// </summary>
    float dodgeCoolDown;
    /// <summary>
    /// Seconds since the last damage; it starts at 0, so the player cannot be hurt in the first two
    /// seconds.
    /// </summary>
    float time;
    Coroutine dodgeLerp;
    float Fix;

    // Start is called before the first frame update
    void Start()
    {
        rotate = gameObject.GetComponent<PlayerRotation>();
        ability = gameObject.GetComponent<Dodge>();
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        shoot = gameObject.GetComponentInChildren<PlayerShoot>();
        cam = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
        // Five hits reach zero, so healthDisplay needs at least five images.
        health.health = 5;
        menuManager.pauseScreen.enabled = false;
        menuManager.deathScreen.enabled = false;
        // A new dungeon runs, whatever pause or death stopped time before it loaded.
        Time.timeScale = 1;



    }

    void FixedUpdate()
    {
        dodgeCoolDown += Time.deltaTime;
        time += Time.deltaTime;


        if (cam.playerCanMove)
        {
            // Holding Shift aims the dodge instead of shooting.
            if (!Input.GetKey(KeyCode.LeftShift))
            {

                if (Input.GetMouseButton(0))
                {

                    shoot.Shoot();

                }
            }

            // With Shift held but the dodge still cooling down, the movement branches below run
            // instead.
            if (Input.GetKey(KeyCode.LeftShift) && dodgeCoolDown >= 4)
            {
                ability.DodgeAbility();
                // The click performs the dodge; without it DodgeAbility only redraws the preview
                // each step.
                if (Input.GetMouseButton(0))
                {
                    dodgeLerp = StartCoroutine(dodgeDisplay.LerpImg(4));
                    ability.Teleport();
                    // dir is not normalized, so aiming farther away gives a stronger push after
                    // the jump.
                    rb2D.AddForce(ability.dir * 75);
                    ability.RemoveLines();
                    dodgeCoolDown = 0;

                }

            }
            else if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.A))
            {
                // Diagonals are tested before single keys so two held keys are not read as one;
                // their vectors are unnormalized, so a diagonal push is about 1.41 times a
                // straight one.
                rb2D.AddForce(new Vector3(-1, 1, 0) * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();

            }
            else if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.D))
            {
                rb2D.AddForce(new Vector3(1, 1, 0) * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();

            }
            else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.A))
            {
                rb2D.AddForce(new Vector3(-1, -1, 0) * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();

            }
            else if (Input.GetKey(KeyCode.S) && Input.GetKey(KeyCode.D))
            {
                rb2D.AddForce(new Vector3(1, -1, 0) * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();

            }
            else if (Input.GetKey(KeyCode.W))
            {
                rb2D.AddForce(Vector3.up * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();
            }
            else if (Input.GetKey(KeyCode.S))
            {
                rb2D.AddForce(Vector3.down * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();
            }
            else if (Input.GetKey(KeyCode.D))
            {
                rb2D.AddForce(Vector3.right * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();
            }
            else if (Input.GetKey(KeyCode.A))
            {
                rb2D.AddForce(Vector3.left * moveSpeed);
                ability.RemoveLines();
                rotate.ChangePlayerRotation();
            }
            else
            {
                // Every non-dodge branch hides the dodge preview and turns the player toward the
                // cursor.
                ability.RemoveLines();
                rotate.ChangePlayerRotation();
            }
        }
        else
        {
            ability.RemoveLines();
        }
   
    }
    private void Update()
    {
        // Read in Update because FixedUpdate stops while timeScale is 0, so a check there could
        // never unpause.
        if(Input.GetKeyDown(KeyCode.N))
        {
            menuManager.PauseMenu();
        }


        
    }



    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // Knockback happens on every enemy contact, even inside the damage cooldown.
            enemyCollision.ColidedWithEnemy(gameObject, collision.gameObject.transform.position);
            LoseHealthCooldown();
        }
        // Only enemy bullets, goodOrBad 1, can hurt the player.
        if (collision.gameObject.CompareTag("Bullet") && collision.gameObject.GetComponent<Bullet>().goodOrBad == 1)
        {
            LoseHealthCooldown();

        }
    }

    void LoseHealthCooldown()
    {
        // Two seconds of invulnerability after each hit; contacts inside that window are ignored.
        if (time > 2)
        {
            health.LoseHp();
            healthDisplay.RemoveHealthImg();
            deathCheck();
            time = 0;

        }
    }

    void deathCheck()
    {


        if (health.health == 0)
        {
            dodgeLerp = StartCoroutine(DeathSequence());
            
        }
    }

    IEnumerator DeathSequence()
    {       
        // Input and the collider are switched off first so no further hits arrive while the effect
        // plays.
        cam.playerCanMove = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        deathEffect.Play();
        while (deathEffect.isPlaying)
        {
              
            // The sprite is cleared on each frame of the effect, hiding the player until it ends.
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
            yield return null;
        }

        // Time stops only after the effect has finished playing.
        menuManager.ShowDeathScreen();
    }

    
}
