/*
 * Shows the localized string for key and fetches it again on each onTextChanged event, after first
 * removing any ArabicText components from the object; a lookup that throws displays the
 * exception's type name, the part of its text before the first colon.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class LanguageText : Text
{
    public string key;

    protected override void Start()
    {
        AutoLanguage.instance.onTextChanged += setText;
        setText();
    }

    void OnDestroy()
    {
        if (AutoLanguage.instance != null && AutoLanguage.instance.onTextChanged != null)
        {
            AutoLanguage.instance.onTextChanged -= setText;
        }
    }

    public void setText()
    {
		ArabicText[] texts = GetComponents<ArabicText>();
		foreach( ArabicText tx in texts ){
			Destroy( tx );
		}
		try{
			text = AutoLanguage.dict[ key ];
		}catch( System.Exception e ){
			text = e.ToString().Split(':')[0];
		}
    }
}
