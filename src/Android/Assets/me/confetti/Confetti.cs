/*
 * Animates one confetti piece. Start picks a random sprite, scale, launch velocity, spin direction
 * and sway style. Update then applies that velocity, spins the sprite and destroys it once it
 * falls below y = -600. Sideways sway is added only while the piece is descending.
 */
using UnityEngine;

public class Confetti : MonoBehaviour
{
    Vector3 movePower = Vector3.zero;
    float moveTime = 0;
    float gravity = 0;
    float rotationTime = 0;
    float rotationMoveSpeed = 0;
    bool randomRotationMove = false;
    float randomSwingRangeX = 0;
    float randomSwingSpeedX = 0;
    bool randomSwingMove = false;

    public Sprite[] colorSprite;

    // Use this for initialization
    void Start()
    {
        GetComponent<SpriteRenderer>().sprite = colorSprite[Random.Range(0, colorSprite.Length)];
        float scale = Random.Range(0.5f, 1.3f);
        transform.localScale = new Vector3(scale, scale, scale);
        movePower = new Vector3(Random.Range(0.0f, 250.0f), Random.Range(300.0f, 600.0f), 0.0f);
        // Half the pieces get their horizontal speed mirrored, so the launch spreads both left and
        // right.
        if (Random.Range(0.0f, 100.0f) < 50)
        {
            movePower.x *= -1;
        }
        gravity = Random.Range(10.0f, 20.0f);

        rotationMoveSpeed = Random.Range(500.0f, 1000.0f);

        if (Random.Range(0.0f, 100.0f) < 50)
        {
            randomRotationMove = true;
        }

        randomSwingRangeX = Random.Range(100.0f, 400.0f);
        randomSwingSpeedX = Random.Range(5.0f, 30.0f);
        if (Random.Range(0.0f, 100.0f) < 50)
        {
            randomSwingMove = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 movePos = transform.position;

        // Gravity is subtracted once per frame, not scaled by deltaTime; for example, starting at
        // 450 with gravity 15, the piece turns to fall after 30 frames.
        movePower.y -= gravity;
        if (randomRotationMove)
        {
            transform.rotation = Quaternion.Euler(0, 0, rotationTime * rotationMoveSpeed);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0, 0, rotationTime * -rotationMoveSpeed);
        }
        rotationTime += Time.deltaTime;
        // Sway starts at the apex. moveTime stays at zero until then, so the sine variant begins
        // at zero offset and the cosine variant at full width.
        if (movePower.y < 0.0f)
        {
            if (randomSwingMove)
            {
                movePos.x += Mathf.Sin(moveTime * (randomSwingSpeedX)) * randomSwingRangeX * Time.deltaTime;
            }
            else
            {
                movePos.x += Mathf.Cos(moveTime * (randomSwingSpeedX)) * randomSwingRangeX * Time.deltaTime;
            }
            moveTime += Time.deltaTime;
        }

        movePos += movePower * Time.deltaTime;

        transform.position = movePos;

        if (transform.position.y < -600)
        {
            Destroy(gameObject);
        }
    }
}
