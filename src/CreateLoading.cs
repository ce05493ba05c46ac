/*
 * Close destroys the loading object at once, without a fade.
 */
using UnityEngine;

public class CreateLoading : CreateInstance<CreateLoading>
{
    public void Close()
    {
        if (m_GameObject != null)
        {
            Object.Destroy(m_GameObject);
        }
    }
}
