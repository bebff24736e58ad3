/*
 * Empty virtual hooks to show, hide and locate aim slots; position defaults to zero.
 */
using UnityEngine;

public class AimPanelProtocol : MonoBehaviour {
    public virtual void showAim(int id, AimPart task) { }
    public virtual void hideAim(int id) { }
    public virtual Vector3 getAimPosition(int id) { return Vector3.zero; }
}
