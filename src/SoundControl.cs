/*
 * Binds a slider to one of two CameraAudio volumes, chosen by background. Start copies the current
 * volume into the slider, mouse moves write the slider back, and reset puts both at 0.49.
 */
using UnityEngine;

public class SoundControl : MonoBehaviour {
   
    public bool background;
    public CameraAudio cAudio;
    private  dfSlider _progressBar;

    
    /// <summary>
    /// cAudio and _progressBar are set only here, and only when a CameraAudio exists; the other
    /// methods use both.
    /// </summary>
    public void Start()
    {
        cAudio = FindObjectOfType(typeof(CameraAudio)) as CameraAudio;
        if (cAudio != null)
        {

            _progressBar = transform.GetComponent<dfSlider>();
            if (background)
            {
                _progressBar.Value = cAudio.MusicInBackground;
            }
            else
            {
                _progressBar.Value = cAudio.SoundEffects;
            }
        }
     
    }

    public void OnMouseMove(dfControl control, dfMouseEventArgs dragEvent)
    {
       if (background)
       {
           cAudio.MusicInBackground = _progressBar.Value;
       }
       else
       {
           cAudio.SoundEffects = _progressBar.Value;
       }
    }

    public void ResetBackgroundSound()
    {
        cAudio.PlayEffect("Click");
        // The slider is set as well as the stored volume, so its position matches the value after
        // a reset.
        _progressBar.Value = 0.49f;
        if (background)
            {
                cAudio.MusicInBackground = 0.49f;
            }
            else
            {
                cAudio.SoundEffects = 0.49f;
            }
    }
}
