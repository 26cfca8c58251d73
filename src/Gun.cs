using UnityEngine;

public class Gun : MonoBehaviour
{
    [SerializeField]
    private GameObject bulletPrefab;    //bullet refernce to instantiate
    [SerializeField]
    private AudioSource audioPlayer;    //source of audio for the bullets
    [SerializeField]
    private AudioClip audioClip;        //bullet sound clip

    //method to shoot the bullets
    protected virtual void ShootBullet()
    {
        Instantiate(bulletPrefab, transform.position, transform.rotation);      //instantiating the prefab
        audioPlayer.PlayOneShot(audioClip, 0.7f);                               //playing corresponding sound
    }
}
