/*
 * Draws an alliance progress bar from a score and a list of named thresholds. Each threshold fills
 * one numbered marker. The slider is set to the share of thresholds reached plus a linear fraction
 * of the next segment, and the score is shown as a label on the bar.
 */
using System;
using System.Collections;
using UnityEngine;

public class winSojuszProgress : WIN
{
	protected bool isAfterUpdateData = false;
	
    public winSojuszProgress()
    {
    }
	
	public override void Open(ArrayList Da)
	{
		int reached = 0;
		
		var Win = (ArrayList)Da[2];
		var Belts = (ArrayList)Da[3];
		
		int score = (int)Win[0];
		int m = Belts.Count;
		
		for (int i = 0; i < m; i++) {
			var Quest = (ArrayList)Belts[i];
			
			int mWym = (int)Quest[0];
			string mNazwa = (string)Quest[1];
			// Markers are looked up as Podzialka1, Podzialka2 and so on, so the threshold list may
			// not hold more entries than there are markers.
			Transform t = transform.Find("Podzialka" + (i+1));
			UILabel belt = t.Find("val").GetComponent<UILabel>();
			UILabel name = t.Find("kasa").GetComponent<UILabel>();
			belt.text = mWym.ToString();
			name.text = mNazwa;
			
			// The code counts the thresholds at or below the score and then uses that count as an
			// index into Belts, so thresholds must be in ascending order.
			if (score >= mWym) reached = reached + 1;
		}

		// Example: thresholds 100, 200, 400 with score 250 give reached 2 and perc 2/3, then 2/3 +
		// (250-200)/(400-200)/3 = 0.75.
		float perc = reached * ( 1.0f / m  );
		
		// This is skipped once every threshold is reached, which leaves the bar at exactly 1.
		if ( perc < 1 )
		{
			// min stays 0 until a first threshold is reached. For example, a score of 50 against a
			// first threshold of 100 adds half of one segment.
			int min = 0;
			int max = 0;
			
			ArrayList Min = null;
			ArrayList Max = null;
			if ( reached > 0 )
			{
				Min = (ArrayList)Belts[reached-1];
			}
			if ( reached < m )
			{
				Max = (ArrayList)Belts[reached];
			}
			if ( reached > 0 )
			{
			   min = (int)Min[0];
			}
			max = Max == null ? (int)Min[0] : (int)Max[0];
			try {
			perc = perc + (( (float)score - (float)min) / ((float)max - (float)min)) * (1.0f / m  );
			} catch {}
		}
		
		transform.Find("Progress").GetComponent<UISlider>().value = perc;
		transform.Find("Progress").Find("val").GetComponent<UILabel>().text = score.ToString();
	}

}
