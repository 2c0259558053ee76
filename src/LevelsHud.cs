/*
 * Shows a stage's levels in a horizontally scrolling grid four rows tall. Show reuses existing
 * LevelView instances, instantiates and positions more only when the list is short, hands each its
 * level data with StartGame as click handler, then resets the scroll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsHud : MonoBehaviour
{
    const int rowCount = 4;

    const float dX = 90;
    const float dY = 90;

    public GameObject levelPrefab;

    public ScrollRect scroll;

    public RectTransform content;

    List<LevelView> levelsView = new List<LevelView>();

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show(StageData data)
    {
        gameObject.SetActive(true);

        var levelsCount = PlayerProfile.maxLevelsInStage;
        // Integer division: 10 levels give 2 columns and a width of 180, so a partly filled last
        // column is not counted.
        content.sizeDelta = new Vector2(levelsCount / rowCount * dX, content.rect.height);        
        for(var i=0; i<levelsCount; ++i)
        {
            LevelView view = null;
            if(levelsView.Count <= i)
            {
                var obj = Instantiate(levelPrefab);
                obj.transform.SetParent(content.transform, false);                

                view = obj.GetComponent<LevelView>();
                var x = (i / rowCount) * dX + 0.5f * dX;
                // Level i goes to column i/4 and row i%4, with rows centred on y 0; for example, i
                // = 5 lands at x 135, y 45.
                var y = -(i % rowCount) * dY + ( (rowCount - 1) * dY ) / 2;
                view.SetPosition(new Vector3(x, y, 0)); 
                levelsView.Add(view);
            }
            else
            {
                view = levelsView[i];
            }
            view.Setup(i, data.Level(i), GameLogic.instance.StartGame);
        }            

        SetScrollPos(0);      
    }

    void SetScrollPos(int index)
    {
        var scale = TutorialView.instance.canvas.scaleFactor;        
        // The first 8 levels stay on page 0, and each further 4 shift one column; index 16 gives
        // page 2 and x -180, scaled by the canvas factor.
        var page = index < 8 ? 0 : (index - 8) / rowCount;
        var x = -page * dX;
        content.transform.position = new Vector3(x * scale, content.transform.position.y, 0);
    }
}
