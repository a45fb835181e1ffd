/*
 * Base class for UI behaviours, adding helpers that translate text through the connection's
 * language table, set UILabel text on named children, and create or clear child items. UC fetches
 * UltraConnection on first use and keeps it. Translate finds language tokens and passes each key
 * to TranslateIT.
 */
using UnityEngine;
using System.Text.RegularExpressions; 
public class MonoBehaviourExt : MonoBehaviour
{
    [HideInInspector]
    protected UltraConnection _UC;
    protected UltraConnection UC {
        get {
            if(_UC==null) {
                _UC = UltraConnection.getInstance();
            }
            return _UC;
        }
    }

    public string Translate(string s) {
        // Each {lng_KEY} token is replaced by the table entry for KEY, or by KEY itself when there
        // is no entry; for example, "Hi {lng_ok}" with no entry becomes "Hi ok".
        Regex regex = new Regex(@"{lng_([a-zA-Z0-9_]*)}");
        MatchCollection mtch = regex.Matches(s);
        foreach (Match m in mtch) {
            string lngKey = m.Value;
            string lngTxt = m.Groups[1].Value;
            string ss = TranslateIT(lngTxt);
            s = Regex.Replace(s, lngKey, ss);
        }
        return s;
    }

    public void ST(string L, string s) {
        SetText(L, s);
    }

    public void SetText(string L, string s) {

        SetTextTransform(transform, L, s);

    }
    public void STT(Transform T, string L, int i) {
        SetTextTransform(T, L, i.ToString());
    }
    public void STT(Transform T, string L, string s) { //set text for prefab
        SetTextTransform(T, L, s);
    }
    public void SetTextTransform(Transform T, string L, string s) {
        // Find accepts a child name or path below T; a missing child, or one without a UILabel, is
        // skipped silently.
        GameObject go = T.Find(L) != null ? T.Find(L).gameObject : null;
        if (go == null) return;
        UILabel l = go.GetComponent<UILabel>();
        if (l == null) return;
        l.text = s;
    }
    public void CleanChildrens(Transform t, bool UnActiveStay = true) {
        int NR = t.childCount;
        // Destroy takes effect at the end of the frame, so child indexes stay stable during the
        // loop; when UnActiveStay is true, inactive children are kept.
        for (int i = 0; i < NR; i++) {
            Transform x = t.GetChild(i);
            if (UnActiveStay && !x.gameObject.activeSelf) continue;
            Destroy(x.gameObject);
        }
    }

    public T AddChild<T>(Transform parent, T prefab) where T : Component  {
        T item = Instantiate(prefab, new Vector3(0,0,0), Quaternion.identity);

        // The item is named after the child count before it is added, so a parent with 3 children
        // names it "3". It also takes the parent's layer and is activated.
        item.name = parent.childCount.ToString();
        item.transform.SetParent(parent);
        item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        item.gameObject.layer = parent.gameObject.layer;
        item.gameObject.SetActive(true);
        return item;  
    }
    public bool TranslateExist(string s) {
        // A null entry in UC.LNG means the key has no translation.
        if (UC.LNG[s] == null) return false;
        return true;
    }
    public string TranslateIT(string s) {
        if (UC.LNG[s] == null) return s;
        return (string)UC.LNG[s];
    }
    public string StrReplace(string co, string naco) {
        string s = string.Empty;
        return s;
    }

    protected void Log(object o, params object[] args) {
        if (args.Length == 0) {
            Debug.Log(o);
            return;
        }
        // When arguments are passed, the text of o is used as a string.Format pattern.
        Debug.Log(string.Format(o.ToString(), args));
    }
}
