/*
 * Builds the attack and passive upgrade window from a server packet. Open clears the old rows and
 * shows the current attack points from Da[2]. It then adds one grid row per entry of Da[3]
 * (attacks) and Da[4] (passives); each row gets icon sprites, a progress bar and a tooltip text
 * built from its level entries by getCechyOpis or getPassiveOpis. Each row's upgrade button is
 * renamed "BT_Atak<n>" or "BT_Passive<n>", and BT_UPGRADE reads the hovered button's name to send
 * the upgrade request for that row.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class winAtaki : WIN
{
    public Transform Grid;
    /// <summary>
    /// Template row that Add2Grid clones; the clearing loop in Open skips it, and it is hidden once
    /// all rows are added.
    /// </summary>
    public Transform RowPrefab;

    public override void Open(System.Collections.ArrayList Da)
    {
        UIGrid uIG = Grid.GetComponent<UIGrid>();
        // The child count is read once before the loop. Destroy is deferred to the end of the
        // frame, so indexes stay valid while the loop runs. The row template stays.
        for(int i = uIG.transform.childCount, idx = 0; idx < i; idx ++)
        {
            Transform row = uIG.transform.GetChild(idx);
            if(row != RowPrefab) Object.Destroy(row.gameObject);
        }
        // Da[2] holds point counts; the first value, the current attack points, replaces {val} in
        // the localized text.
        System.Collections.ArrayList pkt = (System.Collections.ArrayList)Da[2];
        int pkt_act = (int)pkt[0];
        int pkt_next = (int)pkt[1];
        UILabel PKT = transform.Find("PKT").GetComponent<UILabel>();
        string pointText = (string)UC.LNG["AktualniePosiadaszAttackPoint"];
        PKT.text=pointText.Replace("{val}",pkt_act.ToString());
        

        // Each attack entry is [current level, max level, can upgrade, list of per-level entries].
        // The 1-based counter iAtaki drives the row name, sprites, lng keys and button name, so
        // entry order decides which attack is which. For example, the third entry gives row "3",
        // label {lng_Attack3}, sprites Atak3 and Atak3Off, and button BT_Atak3.
        System.Collections.ArrayList Ataki = (System.Collections.ArrayList)Da[3];
        int iAtaki = 0;
        for(int i=0; i < Ataki.Count; i++)
        {
            System.Collections.ArrayList Ak = (System.Collections.ArrayList)Ataki[i];
            iAtaki++;
            int akt_poziom = (int)Ak[0];
            int all_poziom = (int)Ak[1];
            bool canUp = (bool)Ak[2];
            System.Collections.ArrayList Poziomy = (System.Collections.ArrayList)Ak[3];
            int PoziomyCount = Poziomy.Count;
            Transform rowTR = Add2Grid(Grid,RowPrefab); 
            rowTR.name = (iAtaki).ToString();
            STT(rowTR,"Nazwa","{lng_Attack"+iAtaki+"}");
            Transform ImgTR = rowTR.Find("Img");
            Transform onTR  = ImgTR.Find("on");UISprite onSPR  = onTR.GetComponent<UISprite>();
            Transform offTR = ImgTR.Find("off");UISprite offSPR = offTR.GetComponent<UISprite>();
            onSPR.spriteName = "Atak"+iAtaki;
            offSPR.spriteName = "Atak"+iAtaki+"Off";

            Transform progTR = rowTR.Find("Progress");
            Transform btTR =rowTR.Find("btUpgrade");
            btTR.name = "BT_Atak"+iAtaki;
            ToolTip onTooltip = ImgTR.GetComponent<ToolTip>();
            ToolTip infoTooltip = rowTR.Find("btInfo").GetComponent<ToolTip>();

            string onInfo = "[b22222]{lng_Attack"+iAtaki+"}[-]\n\n";
            // A negative level marks an attack not yet unlocked: the "on" sprite is disabled, the
            // progress bar is hidden and the tooltip gets the requirements key.
            if(akt_poziom>=0)
            {
                // Poziomy is indexed by level number. At level 2 of 5, entries 2 and 3 are read,
                // so the list needs an entry for every level up to the max.
                System.Collections.ArrayList AktualnyPoziom = (System.Collections.ArrayList)Poziomy[akt_poziom];
                onInfo += "[006400]{lng_AktualnyPoziom}:[-]\n";
                onInfo += getCechyOpis(AktualnyPoziom);
                onInfo += "\n";
                // The next-level block is added only below the max level; at the max, the tooltip
                // shows just the current level.
                if(akt_poziom<all_poziom)
                {
                    System.Collections.ArrayList NextPoziom = (System.Collections.ArrayList)Poziomy[akt_poziom+1];
                    onInfo += "[006400]{lng_NextPoziom}:[-]\n";
                    onInfo += getCechyOpis(NextPoziom);
                }
                // Example: level 2 of 5 gives a bar value of 0.4 and the text "2/5"; level 0 shows
                // an empty bar.
                progTR.GetComponent<UIProgressBar>().value = (float)akt_poziom/(float)all_poziom;
                progTR.Find("txt").GetComponent<UILabel>().text = akt_poziom+"/"+all_poziom;
            }else
            {
                onSPR.enabled = false;
                progTR.gameObject.SetActive(false);
                onInfo+="{lng_Attack"+iAtaki+"Requirements}";
            }
            // When the server disallows the upgrade, the button label turns grey and the UIButton
            // is disabled.
            if(!canUp)
            {
                btTR.GetComponentInChildren<UILabel>().color = Color.grey;
                btTR.GetComponent<UIButton>().enabled = false;
            }
            // Both the icon and the info button show the same tooltip text.
            onTooltip.SetText(onInfo);
            infoTooltip.SetText(onInfo);
        }
        
        // Passive entries use the same layout as attacks, but get "Passive<n>" names and keys and
        // are described by getPassiveOpis.
        System.Collections.ArrayList Pasywki = (System.Collections.ArrayList)Da[4];
        int iPasywki = 0;
        for(int i=0; i < Pasywki.Count; i++)
        {
            System.Collections.ArrayList Pa = (System.Collections.ArrayList)Pasywki[i];
            iPasywki++;
            int akt_poziom = (int)Pa[0];
            int all_poziom = (int)Pa[1];
            bool canUp = (bool)Pa[2];
            System.Collections.ArrayList Poziomy = (System.Collections.ArrayList)Pa[3];
            int PoziomyCount = Poziomy.Count;
            Transform rowTR = Add2Grid(Grid,RowPrefab); 
            // Passive rows are named "Passive<n>", while attack rows are named by their bare
            // number.
            rowTR.name = "Passive"+iPasywki;
            STT(rowTR,"Nazwa","{lng_Passive"+iPasywki+"}");
            Transform ImgTR = rowTR.Find("Img");
            Transform onTR  = ImgTR.Find("on");UISprite onSPR  = onTR.GetComponent<UISprite>();
            Transform offTR = ImgTR.Find("off");UISprite offSPR = offTR.GetComponent<UISprite>();
            onSPR.spriteName = "Passive"+iPasywki;
            offSPR.spriteName = "Passive"+iPasywki+"Off";

            Transform progTR = rowTR.Find("Progress");
            Transform btTR =rowTR.Find("btUpgrade");
            btTR.name = "BT_Passive"+iPasywki;
            ToolTip onTooltip = ImgTR.GetComponent<ToolTip>();
            ToolTip infoTooltip = rowTR.Find("btInfo").GetComponent<ToolTip>();

            string onInfo = "[b22222]{lng_Passive"+iPasywki+"}[-]\n\n";
            if(akt_poziom>=0)
            {
                System.Collections.ArrayList AktualnyPoziom = (System.Collections.ArrayList)Poziomy[akt_poziom];
                onInfo+="[006400]{lng_AktualnyPoziom}:[-]\n";
                onInfo+=getPassiveOpis(AktualnyPoziom);
                onInfo+="\n";
                if(akt_poziom<all_poziom)
                {
                    System.Collections.ArrayList NextPoziom = (System.Collections.ArrayList)Poziomy[akt_poziom+1];
                    onInfo+="[006400]{lng_NextPoziom}:[-]\n";
                    onInfo+=getPassiveOpis(NextPoziom);
                }
                progTR.GetComponent<UIProgressBar>().value = (float)akt_poziom/(float)all_poziom;
                progTR.Find("txt").GetComponent<UILabel>().text = akt_poziom+"/"+all_poziom;
            }else
            {
                onSPR.enabled = false;
                progTR.gameObject.SetActive(false);
                onInfo+="{lng_Passive"+iPasywki+"Requirements}";
            }
            

            if(!canUp)
            {
                btTR.GetComponentInChildren<UILabel>().color = Color.grey;
                btTR.GetComponent<UIButton>().enabled = false;
            }

            onTooltip.SetText(onInfo);
            infoTooltip.SetText(onInfo);
        }
        // The template is hidden after cloning so it does not appear as a row; repositionNow makes
        // UIGrid lay out the new rows.
        RowPrefab.gameObject.SetActive(false);
        uIG.repositionNow = true;
    }
    /// <summary>
    /// A level entry is [zone, min damage, max damage, stun in ms]. Each line of the description is
    /// added only when its value applies, so an entry with no damage, no stun and a zone other than
    /// 2 gives an empty string.
    /// </summary>
    private string getCechyOpis(System.Collections.ArrayList Poziom)
    {
        int Strefa = (int)Poziom[0];
        float DMG_min = (float)Poziom[1];
        float DMG_max = (float)Poziom[2];
        int Ogluszenie = (int)Poziom[3];

        string Opis = string.Empty;
        // With min 10 and max 15 this gives "10-15"; equal values give a single number such as
        // "10".
        string DMG = DMG_min!=DMG_max ? DMG_min+"-"+DMG_max : DMG_min.ToString();

        // The strength line needs both damage bounds above zero.
        if(DMG_min>0 && DMG_max>0){
        Opis += "{lng_Sila}: "+DMG+"%\n";
        }

        if(Ogluszenie>0){
        // Stun is given in milliseconds: 1500 becomes 1.5 followed by "s.".
        string Time = (Ogluszenie/1000f).ToString()+"s.";
        Opis += "{lng_Oglusza}: "+Time+"\n";
        }

        // Only zone value 2 adds the area line; every other zone value adds nothing.
        if(Strefa==2){
        Opis += "[483d8b]{lng_Zasieg}:[-] {lng_WszystkichWOkol} \n";
        }

        return Opis;
    }

    /// <summary>
    /// A passive level entry is [duration in ms, cooldown in ms]. Each line appears only when its
    /// value is above zero, so 0 and 0 give an empty string.
    /// </summary>
    private string getPassiveOpis(System.Collections.ArrayList Poziom)
    {
        int Czas = (int)Poziom[0];
        int Odnawianie = (int)Poziom[1];
        string Opis = string.Empty;
        if(Czas>0){
        string Time = (Czas/1000f).ToString()+"s.";
        Opis += "{lng_PassiveTime}: "+Time+"\n";
        }

        if(Odnawianie>0){
        string Time = (Odnawianie/1000f).ToString()+"s.";
        Opis += "{lng_PassiveRespawn}: "+Time+"\n";
        }
        
        return Opis;
    }
    /// <summary>
    /// Works only while UICamera.hoveredObject is the renamed row button. Every "BT_" is removed
    /// from its name, so "BT_Atak3" sends ["Ataki", "Atak3"] and "BT_Passive2" sends ["Ataki",
    /// "Passive2"].
    /// </summary>
    public void BT_UPGRADE()
	{
		string _tname = UICamera.hoveredObject.transform.name;
        string _Upgrade = Regex.Replace(_tname,"BT_",string.Empty);
		System.Collections.ArrayList request = new System.Collections.ArrayList();
		request.Add("Ataki");request.Add(_Upgrade);
		Send(request,true);
	}
}
