/*
 * Button that shows an ingredient id's name and raises IsClicked when pressed; the flag stays set
 * from the click until the next DoUpdate.
 */
using PatrolCafe.Config;
using UnityEngine;
using UnityEngine.UI;
using DRARITEC.MVC;

namespace PatrolCafe.TestMachines
{
    public class IngredientButtonView : BaseViewMonoBehaviour
    {
        [SerializeField] private Button _button;
        [SerializeField] private Text _text;
		
		private IngredientId _ingredientId;


        public bool IsClicked { get; private set; }
        
        public IngredientId IngredientId
        {
            get { return _ingredientId; }
            set
            {
                _ingredientId = value;
                _text.text = _ingredientId.ToString();
            }
        }

        private void Awake()
        {
            _button.onClick.AddListener(Click);
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            
            // Clearing here makes a click visible to readers between this update and the next,
            // such as a late-update poll.
            IsClicked = false;
        }

        private void Click()
        {
            IsClicked = true;
        }
    }
}
