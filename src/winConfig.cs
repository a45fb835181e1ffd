/*
 * Open copies the current quality level, both sound flags and the current resolution into the
 * controls. The change handlers push control values back to PlayerCamera, EnvSounds and
 * GUIGameController. Resolutions are offered through a local select popup built from
 * Screen.resolutions, and the chosen entry comes back through PopUpBtClick.
 */
using UnityEngine;using System;
using System.Collections.Generic;
using System.Collections;
/// <summary>
/// Settings window for graphics quality, screen resolution and the effects and ambient sound toggles.
/// </summary>
public class winConfig : WIN
{
    private List<string> L;
    private ArrayList ResolutionData;
    private UILabel LabelResolution;

    public winConfig()
    {
        
    }

    public override void Open(ArrayList Da)
    {

        UIPopupList gfx = transform.Find("PopupGrafika").GetComponent<UIPopupList>();

        // Define Grafika Settings		
        int li = QualitySettings.GetQualityLevel();
        // A name's position in this list is used as the quality level. The six names must
        // therefore stay in this order, and li must be within 0..5 for L[li] to work.
        L = new List<string>();
        L.Add(TranslateIT("QualitySettingsFastest"));
        L.Add(TranslateIT("QualitySettingsFast"));
        L.Add(TranslateIT("QualitySettingsSimple"));
        L.Add(TranslateIT("QualitySettingsGood"));
        L.Add(TranslateIT("QualitySettingsBeautiful"));
        L.Add(TranslateIT("QualitySettingsFantastic"));
        gfx.items = L;
        gfx.value = L[li];

        // SEt Sound Checkboxes		
        UIToggle sEnv = transform.Find("CheckboxSoundEnv").GetComponent<UIToggle>();
        EnvSounds EnvSounds = EnvSounds.getInstance();
        sEnv.value = EnvSounds.isEnabled;
        UIToggle sSfx = transform.Find("CheckboxSoundSfx").GetComponent<UIToggle>();
        sSfx.value = GUIGameController.getInstance().isSfxSoundEnabled();

        // get current resolution
        if (LabelResolution == null)
        {
            LabelResolution = transform.Find("LabelResolution").GetComponent<UILabel>();
        }
		
        Resolution[] reso = Screen.resolutions;
        Debug.Log("resolutions.Length:" + reso.Length);
      
        // ArrayList for popup
        ResolutionData = new ArrayList();
        int natural_i = 0;
        foreach (Resolution res in reso)
        {
            // Each popup entry is [index into Screen.resolutions, display text]. PopUpBtClick
            // later receives the same pair and passes the index to SetResolutions.
            ResolutionData.Add(
                new ArrayList(){
                    natural_i, 
                    res.ToString()
                }
            );
            natural_i++;
        }
        

        string res_format = PlayerCamera.getInstance().GetResolution();
        LabelResolution.text = res_format;
    }

    public void GrafikaChange()
    {        
        UIPopupList gfx = transform.Find("PopupGrafika").GetComponent<UIPopupList>();
		// Turns the selected text back into a level by its position in items. If two translated
		// names were equal, the first match would win.
		int li = gfx.items.IndexOf(gfx.value);        
        PlayerCamera.getInstance().SetQualityLevel(li);
    }

    public void ShowPopUpResolution(){
        GUIWC.OpenLocal_PopUpSelect(this, ResolutionData);
    }

    public void PopUpBtClick(ArrayList d)    
    {
        int idResolution = (int)d[0];
        string r = (string)d[1];
        
        LabelResolution.text = r;
        Debug.Log("Resolution Clicked: "+r+"("+idResolution+")");
        // A negative id only updates the label and the log. It does not change the resolution.
        if (idResolution >= 0)
        {
            PlayerCamera.getInstance().SetResolutions(idResolution);
        }
    }

    public void SoundEnvChange()
    {
        UIToggle sEnv = transform.Find("CheckboxSoundEnv").GetComponent<UIToggle>();
        EnvSounds.isEnabled = sEnv.value;
        EnvSounds env = EnvSounds.getInstance();
        // Unchecking stops any ambient sound that is playing. Checking only sets the flag.
        if (!sEnv.value && env != null)
            env.Stop();
    }

    public void SoundSfxChange()
    {
        UIToggle sSfx = transform.Find("CheckboxSoundSfx").GetComponent<UIToggle>();
        GUIGameController.getInstance().SfxSoundEnabled(sSfx.value);
    }
}
