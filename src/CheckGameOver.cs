/*
 * Ends the match when an object carrying a ChaController is destroyed, with that character's team
 * as the loser and the result marked as a withdrawal. OverGame runs only on the authority: the
 * Photon master client in online mode, otherwise the Unity network server. A shared
 * Modules.gameOver flag makes it run at most once. It then builds per-entry score strings, sends
 * them by RPC to the other peers, and applies the same result locally.
 */
using UnityEngine;

public class CheckGameOver : MonoBehaviour
{
    void OnDestroy()
    {
        ChaController check = transform.GetComponent<ChaController>();
        if(check != null)
        {
            OverGame(check.inforCharacterNow.team, true);
        }
    }

    public static void OverGame(int teamLoseInput, bool withdrawal)
    {
        if (Modules.onlineMode)
        {
            if (!PhotonNetwork.isMasterClient)
                return;
        }
        else
        {
            if (!Network.isServer)
                return;
        }
        if (Modules.gameOver)
            return;
        // Setting the flag before any work means later calls stop at the check above.
        Modules.gameOver = true;
        int teamLose = teamLoseInput;
        int timeStart = 0;
        string score = string.Empty;
        string csScore = string.Empty;
        // Divided by 60 and floored, so a timeGame of 125 gives 2.
        timeStart = Mathf.FloorToInt(Modules.timeGame / 60);
        if (Modules.inforTrophy != null)
            for (int i = 0; i < Modules.inforTrophy.Count; i++)
            {
                int temp = Modules.inforTrophy[i].killHero - Modules.inforTrophy[i].totalDie;
                // Clamped so more deaths than kills counts as zero, e.g. 3 kills and 5 deaths
                // gives 0.
                if (temp < 0)
                    temp = 0;
                score += temp.ToString();
                csScore += Modules.inforTrophy[i].killCreep.ToString();
                // Semicolons go only between entries, giving strings such as "2;0;4" with no
                // trailing separator.
                if (i < Modules.inforTrophy.Count - 1)
                {
                    score += ";";
                    csScore += ";";
                }
            }

        if (Modules.onlineMode)
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<PhotonView>().RPC("SendInfoGameOverP", PhotonTargets.Others, teamLose, timeStart, score, csScore, withdrawal);
            }

        }
        else
        {
            if (Modules.networkManager != null)
            {
                Modules.networkManager.transform.GetComponent<NetworkView>().RPC("SendInfoGameOver", RPCMode.Others, teamLose, timeStart, score, csScore, withdrawal);
            }
        }
        // The RPCs target only the other peers, so this call applies the result on this machine.
        Modules.HandleGameOver(teamLose, timeStart, score, csScore, withdrawal);
    }
}
