/*
 * Shows a fractional rating as a row of star images: whole stars are fully filled and the
 * remainder partly fills the next star.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StarControl : MonoBehaviour {
    public List<Image> _lstStar;

    public void UpdateData(float starCount)
    {
        int _countF = (int)starCount;
        // For a positive rating, truncation makes this zero or negative: 3.4 gives 3 full stars
        // and a fourth star filled to 0.4 through the negative branch.
        float _countS = _countF - starCount;
        for (int i = 0; i < _lstStar.Count; i ++)
        {
            _lstStar[i].enabled = false;
        }
        for (int i = 0; i < _countF; i ++)
        {
            _lstStar[i].enabled = true;
            _lstStar[i].fillAmount = 1;
        }
        if(_countS > 0)
        {
            _lstStar[_countF].enabled = true;
            _lstStar[_countF].fillAmount = 1 - _countS;
        }
        if(_countS < 0)
        {
            _lstStar[_countF].enabled = true;
            _lstStar[_countF].fillAmount = -_countS;
        }
    }
}
