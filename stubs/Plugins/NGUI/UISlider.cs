// Stand-in for UISlider (NGUI): a progress bar the user drags.
public class UISlider : UIProgressBar
{
}
