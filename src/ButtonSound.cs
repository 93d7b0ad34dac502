/*
 * Plays the assigned clip each time the Button on the same GameObject is clicked. Start adds and
 * configures an AudioSource, then wires the click listener to it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボタンを押したときに音を鳴らす
/// </summary>
public class ButtonSound : MonoBehaviour
{
    // 音を鳴らすボタンとAudioSourceを取得
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }

    public AudioClip sound;

    private void Start()
    {
        // AudioSourceを追加する
        gameObject.AddComponent<AudioSource>();
        // 鳴らす音をセットする
        source.clip = sound;
        // ゲームスタート時に音が鳴らないようにする
        source.playOnAwake = false;

        // ボタンが押されたら処理を行う
        button.onClick.AddListener(() => { PlaySound(); });
    }

    private void PlaySound()
    {
        // PlayOneShot lets rapid clicks overlap instead of restarting a single playback.
        source.PlayOneShot(sound);
    }
}
