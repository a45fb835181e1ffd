/*
 * After Set is called, counts Czas down to zero, showing progress as the sprite's fill and the
 * remaining whole seconds on an optional label. isAvailable is true before the first Set and again
 * once the countdown reaches zero.
 */
using UnityEngine;

public class SimpleTimer : MonoBehaviour
{
    public UILabel Label;
    float Progress;
    public float Czas = 10.0f; //sec
    public float CzasTrwania = 10.0f; // sec
    UISprite UIS;
    public bool isRevers = true;
    bool inUpdate;

    // Use this for initialization
    void Start()
    {
        UIS = transform.GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!inUpdate) return;
        if (Czas > 0)
        {
            Czas -= Time.deltaTime;
            if (Czas <= 0)
            {
                Czas = 0;
                inUpdate = false;
            }
        }
        UpdateProgress();
    }

    void UpdateProgress()
    {
        // Progress is the share of CzasTrwania already elapsed: Set(7, 10) gives 0.3, so a
        // reversed timer fills 0.7. A Czas larger than CzasTrwania makes Progress negative, and
        // the display is left unchanged.
        Progress = (CzasTrwania - Czas) / CzasTrwania;

        if (Progress < 0) return;

        if (isRevers)
        {
            UIS.fillAmount = 1.0f - Progress;
        }
        else
        {
            UIS.fillAmount = Progress;
        }
        setLabel(Czas);
    }

    void setLabel(float f)
    {
        // Rounds up, so 0.2 s left still shows 1; at zero the label is cleared.
        int i = Mathf.CeilToInt(f);

        if (i > 0) setLabel(i.ToString());
        else setLabel(string.Empty);
    }
    void setLabel(string txt)
    {
        if(Label!=null) Label.text =txt;
    }

    public bool isAvailable()
    {
        return !inUpdate;
    }
    public void Set(float c, float ct)
    {
        Czas = c;
        CzasTrwania = ct;
        inUpdate = true;
        UpdateProgress();
    }


}
