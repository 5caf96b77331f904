/*
 * Runs a reaction mini-game: a text mesh shows x or z, replaced every second, and pressing A
 * either clears a z early or punishes the player on an x.
 */
using UnityEngine;

public class SuddenButtonEnemy : MonoBehaviour
{
    public TextMesh textMesh;

    /// <summary>
    /// Starts at 0, so the very first Update respawns immediately.
    /// </summary>
    float respawnTimeCurrent;
    float respawnTime = 1; 

    void Update()
    {
        UpdateRespawn();

        if (Input.GetKeyDown(KeyCode.A))
        {
            Attack();
        }
    }

    void UpdateRespawn()
    {
        respawnTimeCurrent -= Time.deltaTime;

        if (respawnTimeCurrent <= 0)
        {
            Respawn();
        }

    }

    void Respawn()
    {
        respawnTimeCurrent = respawnTime;

        Debug.Log("Spawned : " + Time.time);

        string letter = string.Empty;

        // The integer Random.Range excludes its upper bound, so this yields only 0 or 1.
        switch (Random.Range(0,2))
        {
            case 0:
                letter = "x";
                break;
            case 1:
                letter = "z";
                break;
        }

        textMesh.text = letter;
    }

    void Attack()
    {
        if (textMesh.text == "z")
        {
            Debug.Log("Okay");
            Respawn();
        }
        else if (textMesh.text == "x")
        {
            MiniGameEngine.current.PunishPlayer();

        }
    }

}
