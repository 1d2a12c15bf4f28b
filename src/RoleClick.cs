/*
 * Drives one role button on the character selection screen. Start reads the role index from the
 * object name after its first four characters, re-highlights the saved role, and maps the index to
 * the level that unlocks it. RoleBtnClick either selects the role or shows a short unlock message.
 * To select, it clears every role's highlight through the two RoleManagers under the grandparent,
 * plays this role's click feedback, and writes mode and index to GamePref. Roles 0 and 10 use the
 * parent's first child as their highlight and other roles their own third child; Role10 shakes
 * where the others animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using RENLAVO;
using UnityEngine.UI;

public class RoleClick : MonoBehaviour {
    Animator anim;
    /// <summary>
    /// Holds Role10's shake so a repeat click or SetIsClickFalse can kill it.
    /// </summary>
    Sequence seq;
    bool isShakeScale;
    int nameIndex;
    /// <summary>
    /// Once an active subscription sets it, it stays true for this component.
    /// </summary>
    bool isRoleOPEN;
    int index;
    /// <summary>
    /// Unlock level; it stays 0 for role 0 or any index outside 1 to 10, so the check passes
    /// whenever the current level is at least 0.
    /// </summary>
    int jiesuoIndex;

    // Use this for initialization
    void Start() {
        anim = transform.GetChild(0).GetComponent<Animator>();
        seq = DOTween.Sequence();
        // Example: "Role7" becomes "7" and then 7; a name without digits after the first four
        // characters makes int.Parse throw.
        nameIndex = int.Parse(name.Remove(0, 4));
        if (nameIndex == GamePref.sInstance.PlayerIndex哪个角色) {
            index = nameIndex;
            if (nameIndex == 0) {
                transform.parent.transform.GetChild(0).gameObject.SetActive(true);
            } else if (nameIndex == 10) {
                transform.parent.transform.GetChild(0).gameObject.SetActive(true);
            } else {
                transform.GetChild(2).gameObject.SetActive(true);
            }

        }
        // Role10 bobs up to local Y 20 and back every 0.35 s once NewRoleShow reaches 10.
        if (nameIndex == 10 && GamePref.sInstance.NewRoleShow >= 10) {
            transform.DOLocalMoveY(20, 0.35f).SetLoops(-1, LoopType.Yoyo);
        }
        switch (nameIndex) {
            case 1:
                jiesuoIndex = 15;
                break;
            case 2:
                jiesuoIndex = 30;
                break;
            case 3:
                jiesuoIndex = 50;
                break;
            case 4:
                jiesuoIndex = 70;
                break;
            case 5:
                jiesuoIndex = 100;
                break;
            case 6:
                jiesuoIndex = 130;
                break;
            case 7:
                jiesuoIndex = 160;
                break;
            case 8:
                jiesuoIndex = 200;
                break;
            case 9:
                jiesuoIndex = 250;
                break;
            case 10:
                jiesuoIndex = 300;
                break;
        }
    }

    /// <summary>
    /// Bounce loop of 0.625 s: up to Y 350, down toward 230, a squash to half height and back, then
    /// up again.
    /// </summary>
    public IEnumerator BallJumpTime() {
        while (true) {
            transform.DOLocalMoveY(350, 0.2f);
            yield return new WaitForSeconds(0.2f);
            transform.DOLocalMoveY(230, 0.2f);
            yield return new WaitForSeconds(0.125f);
            transform.DOScaleY(0.5f, 0.1f);
            yield return new WaitForSeconds(0.1f);
            transform.DOScaleY(1f, 0.1f);
            transform.DOLocalMoveY(350, 0.2f);
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void RoleBtnClick() {
        DDLog.Log(GamePref.sInstance.WeekSubscription, GamePref.sInstance.MonthSubscription, GamePref.sInstance.YearSubscription);
        if (GamePref.sInstance.WeekSubscription || GamePref.sInstance.MonthSubscription || GamePref.sInstance.YearSubscription) {
            isRoleOPEN = true;
        }
        // Example: Role3 needs level 50, so it is locked at level 49 and open at level 50.
        if (jiesuoIndex <= GamePref.sInstance.CurrentGuanQia当前关卡 || isRoleOPEN) {
            GameObject unlock = GameObject.Find("/Canvas/Start").transform.Find("unlockPanel").gameObject;
            unlock.gameObject.SetActive(false);
            // All highlights, this role's included, are cleared before this role's own is set, so
            // the order keeps the new selection visible.
            transform.parent.parent.transform.GetChild(0).GetComponent<RoleManager>().SetChildIsClickFalse();
            transform.parent.parent.transform.GetChild(1).GetComponent<RoleManager>().SetChildIsClickFalse();
            if (name == "Role10") {
                // A repeat click kills the running shake and restores the scale so shakes don't
                // stack.
                if (isShakeScale) {
                    seq.Kill();
                    transform.localScale = Vector3.one;
                }
                isShakeScale = true;
                seq = DOTween.Sequence();
                seq.Append(transform.DOShakeScale(0.5f, Vector3.one * 0.2f, 10, 90)).AppendCallback(() => {
                    isShakeScale = false;
                });
            } else {
                anim.SetBool("IsClick", true);
            }

            // PlayerMode is 0 only for Role10 and 1 for every other role.
            if (nameIndex == 0) {
                GamePref.sInstance.PlayerMode小球还是人物 = 1;
                transform.parent.transform.GetChild(0).gameObject.SetActive(true);
            } else if (nameIndex == 10) {
                GamePref.sInstance.PlayerMode小球还是人物 = 0;
                transform.parent.transform.GetChild(0).gameObject.SetActive(true);
                DDLog.Log(transform.parent.transform.GetChild(0).gameObject.name);
            }else {
                GamePref.sInstance.PlayerMode小球还是人物 = 1;
                transform.GetChild(2).gameObject.SetActive(true);
            }
            GamePref.sInstance.PlayerIndex哪个角色 = int.Parse(name.Remove(0, 4));
        } else {
            // Stops coroutines on this component only, such as BallJumpTime if it was started.
            StopAllCoroutines();
            UnlockTextTime();
        }
    }

    /// <summary>
    /// Old messages are removed with DestroyImmediate, in reverse so indices stay valid, before a
    /// new one showing the unlock level is added; each message lives 1 s.
    /// </summary>
    private void UnlockTextTime() {
        GameObject unlockPanel = GameObject.Find("/Canvas/UnLockPanel");
        if (unlockPanel.transform.childCount > 0) {
            for (int i = unlockPanel.transform.childCount - 1; i >= 0; i--) {
                DestroyImmediate(unlockPanel.transform.GetChild(i).gameObject);
            }
        }
        GameObject go = Instantiate(DDResourcesDD.Load<GameObject>("Prefabs/unlockPanel"));
        go.transform.SetParent(unlockPanel.transform);
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = Vector3.one;
        go.transform.GetChild(0).transform.GetComponent<Text>().text = string.Format("Unlock this role in level {0}", jiesuoIndex);
        Destroy(go.gameObject, 1);
    }

    /// <summary>
    /// Reached through RoleManager's BroadcastMessage; it undoes the highlight using the same three
    /// cases as selection, chosen by name rather than nameIndex.
    /// </summary>
    public void SetIsClickFalse() {
        if (name == "Role0") {
            anim.SetBool("IsClick", false);
            transform.parent.transform.GetChild(0).gameObject.SetActive(false);
        } else if (name == "Role10") {
            seq.Kill();
            transform.localScale = Vector3.one;
            transform.parent.transform.GetChild(0).gameObject.SetActive(false);
        } else {
            anim.SetBool("IsClick", false);
            transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    IEnumerator roleScale() {
        isShakeScale = true;
        transform.DOShakeScale(0.5f, Vector3.one * 0.2f, 10, 90);
        yield return new WaitForSeconds(0.5f);
        isShakeScale = false;
    }
}
