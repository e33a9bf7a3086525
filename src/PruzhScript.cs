/*
 * Spring pad: each body that starts touching it is pushed 6000 sideways (left when leftPool is
 * set) and 3000 up. A count of touching bodies keeps the animator's col flag on.
 */
using UnityEngine;


public class PruzhScript : MonoBehaviour
{
    public Animator animator;
    public PhysicsMaterial2D pruzh;
    public bool leftPool;
    int touching;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (leftPool)
        {
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-6000, 3000));
        }
        else
        {
            collision.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(6000, 3000));
        }
        // Any body lighter than 30 sets the shared material's bounciness to 0 until the count
        // drops to zero.
        if (collision.gameObject.GetComponent<Rigidbody2D>().mass < 30)
        {
            pruzh.bounciness = 0;
        }
        touching++;
        animator.SetBool("col", true);
    }

    /// <summary>
    /// Restores bounciness 4.1 when the last body leaves; the material asset is shared by
    /// everything that uses it.
    /// </summary>
    void OnCollisionExit2D(Collision2D collision)
    {
        if (--touching > 0)
            return;
        pruzh.bounciness = 4.1f;
        animator.SetBool("col", false);
    }
}
