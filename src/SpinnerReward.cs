/*
 * Pays its value to the parent Spin when an Arrow-tagged collider enters it, unless that spin has
 * already given a reward.
 */
using UnityEngine;

public class SpinnerReward : MonoBehaviour
{
    public string rewardId;
    public int value;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Arrow" && !GetComponentInParent<Spin>().isGetReward)
        {
            GetComponentInParent<Spin>().GetReward(value);
        }
    }
}
