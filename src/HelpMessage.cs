/*
 * Adds five fixed notice lines to a UI label's text when the component starts.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HelpMessage : MonoBehaviour
{
    public UILabel help;

    private string[] helpText;

    public HelpMessage()
    {
        // Every entry but the last already ends with a newline, and Start appends one more, so the
        // notices are separated by blank lines.
        helpText = new string[5]
        {
            "▼このゲームは、すべて無料でプレイできます。\n",
            "▼登場する鳥の学名は『日本鳥類目録改訂第７版』に基づいています。\n",
            "▼登場する鳥の形態、行動、色彩、出現頻度、解説等は、ゲームの表現上のもので、実際とずいぶん違います。\n",
            "▼ゲーム中、バードケーキに混ぜているエサは、実際の鳥が食べるエサではない場合があります。\n",
            "▼野鳥に餌を与えることは、法令等によって制限されていることがあります。\n野鳥観察はルール・マナーを守って楽しく行いましょう！"
        };
    }

    public virtual void Start()
    {
        var i=0;
        while (i<helpText.Length)
        {
            // Appends to the label's current text rather than replacing it, so any text set on the
            // label beforehand stays in front of the notices.
            help.text=RuntimeServices.op_Addition(help.text,RuntimeServices.op_Addition(helpText[i],"\n"));
            i++;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
