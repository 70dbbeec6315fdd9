/*
 * Holds the start-game sound; Awake stores this instance in Intance.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

    public static SoundController Intance;
    public AudioSource AudioStartGame;

    private void Awake()
    {
        Intance = this;
    }
}
