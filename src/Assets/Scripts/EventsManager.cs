using System;
using UnityEngine;
using Zalmera;

public class EventsManager : MonoBehaviour
{
    public static EventsManager Instance;

    public Action<Scene.Type> OnLoadScene;
    public Action<bool> OnCharacterDragState;
    public Action<PickController> OnCurrentPickedObj;
    public Action<PickController> OnCurrentReleasedObj;
    public Action<GameObject> OnItemLockStateChanged;
    public Action OnClickGiftBox;
    public Action OnShowHeartsMenu;

    void Awake()
    {
        Instance = this;
    }

    public void TriggerLoadScene(Scene.Type scene)
    {
        if (OnLoadScene != null)
            OnLoadScene(scene);
    }

    public void TriggerCharacterDragState(bool state)
    {
        if (OnCharacterDragState != null)
            OnCharacterDragState(state);
    }

    public void TriggerCurrentPickedObj(PickController pc)
    {
        if (OnCurrentPickedObj != null)
            OnCurrentPickedObj(pc);
    }

    public void TriggerCurrentReleasedObj(PickController pc)
    {
        if (OnCurrentReleasedObj != null)
            OnCurrentReleasedObj(pc);
    }

    public void TriggerItemLockStateChanged(GameObject obj)
    {
        if (OnItemLockStateChanged != null)
            OnItemLockStateChanged(obj);
    }
}
