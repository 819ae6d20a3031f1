/*
 * Builds one row of the officer-position list: each row loads the position config whose id is its
 * list index plus one, shows the id and name, and shows an unlock status. A position counts as
 * unlocked once the player's passed stage reaches its level; otherwise the row names the stage
 * needed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Config;

public class OfficerItem : ItemCell
{
    Image _officerIcon;
    Text _textId;
    Text _textName;
    Text _textDesc;
    Color _originColor;

    public OfficerItem()
    {

    }

    public override void Init(GameObject go)
    {
        base.Init(go);
        _officerIcon = this.transform.Find("Icon").GetComponent<Image>();
        _textId = this.transform.Find("text_Id").GetComponent<Text>();
        _textName = this.transform.Find("text_name").GetComponent<Text>();
        _textDesc = this.transform.Find("txt_desc").GetComponent<Text>();
        // The prefab's own text color is captured once here so that locked rows can restore it on
        // a cell that earlier showed the green unlocked color.
        _originColor = _textDesc.color;
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        // The config ids start at one while list indices start at zero, so index 0 looks up "1".
        string positionId = string.Format("{0:D}", index + 1);
        positionCell cell = positionConfig.getInstace().getCell(positionId);
        // When no config entry matches, the row keeps whatever text it showed before.
        if (cell != null)
        {
            _textId.text = positionId;
            _textName.text = cell.positionname;


            if (Global.gPlayerData.iPassStage >= cell.level)
            {
                _textDesc.text = "已解锁";
                _textDesc.color = new Color(0.2784314f, 0.6666667f, 0.22352941f, 1.0f);
            }
            else
            {
                // For example, level 5 gives "完成05关解锁", because D2 pads the level to two digits.
                _textDesc.text = string.Format("{0:S}{1:D2}{2:S}", "完成", cell.level, "关解锁");
                _textDesc.color = _originColor;
            }

        }
    }
}
