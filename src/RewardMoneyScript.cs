/*
 * Adds money through Main.EarnMoney and shows a "+amount" label. Every UITween on the label is
 * reset and then shown 0.1 seconds later. LevelRewardMultiply first adds a fixed 4000 to the
 * counting total text.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardMoneyScript : MonoBehaviour {

    public Text showMoney;
    public TextChangeAnimation Totaltext;



    public void RewardMoney(int num) {
        Main.EarnMoney(num, true);
        showMoney.text = "+" + num;
        showMoney.gameObject.SetActive(true);
        UITween[] tweens= showMoney.GetComponents<UITween>();
        for (int i = 0; i < tweens.Length; i++)
        {
            tweens[i].SetShow();
             // The true argument makes the delay ignore the time scale.
             DG.Tweening.DOVirtual.DelayedCall(0.1f, tweens[i].Show,true);
             
             
        }
       
    }
    public void LevelRewardMultiply() {
        int rewardNum = 4000;
        int totalNum = Totaltext.GetNume()+ rewardNum;
        Totaltext.ChangeNum(totalNum);
        Debug.Log("额外奖励2："+totalNum);
        RewardMoney(rewardNum);
        // Scaling to zero hides the object while leaving it active.
        gameObject.transform.localScale = Vector3.zero;
    }
}
