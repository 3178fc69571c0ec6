// Stand-in for Ultimate FPS's vp_Component with its states, and vp_FPController and vp_FPInput.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
    private readonly HashSet<string> m_ActiveStates = new HashSet<string>();
    private readonly Dictionary<string, object> m_DefaultState = new Dictionary<string, object>();

    // The names of the states now on.
    public IReadOnlySet<string> ActiveStates
    {
        get { return m_ActiveStates; }
    }

    // The public field values stored by the last RefreshDefaultState.
    public IReadOnlyDictionary<string, object> DefaultState
    {
        get { return m_DefaultState; }
    }

    public void SetState(string state, bool enabled)
    {
        if (enabled)
        {
            m_ActiveStates.Add(state);
        }
        else
        {
            m_ActiveStates.Remove(state);
        }
    }

    // Stores the component's current public field values as its default state.
    public void RefreshDefaultState()
    {
        m_DefaultState.Clear();
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            m_DefaultState[field.Name] = field.GetValue(this);
        }
    }
}

public class vp_FPController : vp_Component
{
}

public class vp_FPInput : vp_Component
{
    public Vector2 MouseLookSensitivity = new Vector2(5f, 5f);
}
