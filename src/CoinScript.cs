using UnityEngine;

/// <summary>
/// The index must be unique per coin and below the length of Save.coinsPicked. The save loop writes
/// 15 entries.
/// </summary>
public class CoinScript : MonoBehaviour
{
    public int index;
    // Use this for initialization
    void Start()
    {
        // A coin already picked in an earlier session is removed on load.
        if (Save.coinsPicked[index] == 1)
            Destroy(gameObject);
    }

    /// <summary>
    /// The first trigger collider collects the coin; one more before the deferred Destroy finds
    /// it picked.
    /// </summary>
    void OnTriggerEnter2D(Collider2D trigger)
    {
        if (Save.coinsPicked[index] == 1)
            return;
        Save.coinsPicked[index] = 1;
        Save.coins++;
        Destroy(gameObject);
    }
}
