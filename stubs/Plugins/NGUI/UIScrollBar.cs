// Stand-in for UIScrollBar (NGUI): a progress bar that scrolls a view.
public class UIScrollBar : UIProgressBar
{
}
