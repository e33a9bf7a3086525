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
    /// Any trigger collider collects the coin.
    /// </summary>
    void OnTriggerEnter2D(Collider2D trigger)
    {
        Save.coinsPicked[index] = 1;
        Save.coins++;
        Destroy(gameObject);
    }
}
