/*
 * QualitySetting forces level 4 then sets masterTextureLimit to the argument; QualitySettingAll
 * sets the level directly; both pass false so expensive changes wait.
 */
using UnityEngine;

public class TestQuality : MonoBehaviour
{
    public void QualitySetting(int quality)
    {
        QualitySettings.SetQualityLevel(4, false);
        QualitySettings.masterTextureLimit = quality;
    }

    public void QualitySettingAll(int quality)
    {
        QualitySettings.SetQualityLevel(quality, false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
