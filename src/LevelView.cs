/*
 * Drives one level button: Awake caches the label, lock image, star group and three golden-star
 * images found under the child "bg", and hooks the button. Setup must run before display or
 * clicks, since it sets the index, label and callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
    Text number;
    GameObject lockPic;

    Action<int> onClick;
    int index;

    GameObject stars;
    GameObject [] goldenStars = new GameObject[3];

    private void Awake()
    {
        var subobj = gameObject.transform.Find("bg");
        number = subobj.Find("num").GetComponent<Text>();
        lockPic = subobj.Find("lock").gameObject;

        var but = subobj.GetComponent<Button>();
        but.onClick.AddListener(OnClick);

        stars = subobj.Find("Stars").gameObject;
        for(var i=0;i<3;++i)
        {
            goldenStars[i] = stars.transform.Find("sb_" + i).Find("Image").gameObject;
        }
    }

    public void Setup(int index_, LevelData data, Action<int> onClick_)
    {
        index = index_;

        number.text = (index_ + 1).ToString();

        onClick = onClick_;
        // A negative star count marks a locked level, which shows the lock instead of the number
        // and stars.
        if(data.stars < 0)
        {
            //закрытый уровень
            lockPic.SetActive(true);
            stars.SetActive(false);
            number.gameObject.SetActive(false);
        }
        else
        {
            //жёлтые и серые звездочки
            lockPic.SetActive(false);
            stars.SetActive(true);
            number.gameObject.SetActive(true);

            for(var i=0; i<3; ++i)
            {
                // Star i lights when the count exceeds i, so a count of 2 lights stars 0 and 1 and
                // leaves star 2 grey.
                goldenStars[i].SetActive(data.stars > i);
            }
        }
    }

    public void SetPosition(Vector3 pos)
    {
        this.transform.localPosition = pos;
    }

    void OnClick()
    {
        // Reports the index stored by Setup, not the displayed number, which is one higher.
        if(this.onClick != null) this.onClick(index);
    }
}
