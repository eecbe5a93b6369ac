using UnityEngine;

/// <summary>
/// Drives the player vehicle forward along z while enabled. gamemanager.LevleFail disables it.
/// </summary>
public class VehicleMovement : MonoBehaviour
{
    public float speed = 2f;

    void Update()
    {
        transform.position = transform.position + new Vector3(0f, 0f, speed * Time.deltaTime);
    }
}
