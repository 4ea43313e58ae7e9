/*
 * Serializable pair, filled in the Inspector, that links an ingredient id to the HUD resource view
 * displaying it.
 */
using PatrolCafe.Config;
using PatrolCafe.Ui;
using UnityEngine;

namespace Assets.Scripts.Ui
{
    [System.Serializable]
    public class MagicIngredientHudView
    {
        [SerializeField]
        private PatrolCafe.Ui.CafeHudResourceView _view;

        [SerializeField]
        private IngredientId _ingredientId;

        public IngredientId Id => _ingredientId;
        public CafeHudResourceView View => _view;
    }
}
