/*
 * Shows one character model under characterHolder, rebuilding it only for a new id other than -1;
 * the model is put on the UI layer and drawn five queue steps above _renderQueue.
 */
using UnityEngine;

public class UiGameCharacterHolder : MonoBehaviour {
    int mSelectedId = -1;
    public GameObject characterHolder;

    public void ChangeMoldel(int _nextId, int _renderQueue) {
        if(_nextId == -1) {
            return;
        }
        if(mSelectedId == _nextId) {
            return;
        }

        PUtil.DestroyChild(characterHolder);

        mSelectedId = _nextId;

        GameObject character = GameResources.InstantiateCharacter(mSelectedId, characterHolder.transform);
        NGUITools.SetChildLayer(character.transform, LayerMask.NameToLayer("UI"));
        OBTADOR.UtilRenderer.ChangeRenderQ(character, _renderQueue + 5, true);
    }
}
