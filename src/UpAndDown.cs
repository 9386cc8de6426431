/*
 * Moves the object up and down within margin of its starting height at speed units per frame. It
 * starts downward because moveUp starts false.
 */
using UnityEngine;

public class UpAndDown : MonoBehaviour
{
    public float speed = 0.2f;
    float min;
    float max;
    bool moveUp;

    float margin = 0.2f;

    void Awake()
    {
        min = transform.position.y - margin;
        max = transform.position.y + margin;
    }

    void Update()
    {
        if (moveUp)
        {
            Vector3 pos = transform.position;
            pos.y += speed;
            // The new position is applied even past the bound, so the object can overshoot by one
            // step before reversing.
            if (pos.y > max)
            {
                moveUp = false;
            }

            transform.position = pos;
        }
        else if (!moveUp)
        {
            Vector3 pos = transform.position;
            pos.y -= speed;
            if (pos.y < min)
            {
                moveUp = true;
            }

            transform.position = pos;
        }
    }
}
