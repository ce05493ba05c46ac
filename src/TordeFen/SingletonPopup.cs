/*
 * Gives each popup type T one cached static instance, found lazily in the scene first and
 * otherwise taken from PopupManagerAbi.
 */
using UnityEngine;

namespace TordeFen
{
	public class SingletonPopup<T> : BasePopup where T:BasePopup
	{
		protected static T _instance;
		
		public SingletonPopup()
		{

		}
		
		public static T Instance 
		{
			get
			{
				// Unity treats a destroyed object as null, so a destroyed instance is looked up
				// again.
				if(_instance == null)
				{
                    _instance = GameObject.FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        _instance = PopupManagerAbi.Instance.CheckInstancePopupPrebab < T>();
                    }
                    
				}

				return _instance;
			}
		}

        public override void Awake()
        {
            base.Awake();
        }
    }
}
