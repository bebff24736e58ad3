/*
 * Keeps a CheckBox widget in step with ShareManager's checkbox flag, toggling that flag when the
 * widget disagrees with the cached value.
 */
using UnityEngine;

public class ShareCheckBox : MonoBehaviour {

    public CheckBox checkbox;
    private bool checkbox_value;

    void Start()
    {
        gameObject.SetActive(false);
    }

    void updateCheckbox()
    {
        checkbox_value = ShareManager.Instance.isActiveCheckBox();
        checkbox.setValue(checkbox_value);
        
    }
    private void onClick()
    {
        // The cached value is compared, not the manager, so after toggling it is re-read to match
        // the manager again.
        if (checkbox_value != checkbox.isChecked())
        {
            ShareManager.Instance.changeCheckBox();
            updateCheckbox();
        }    
    }
}
