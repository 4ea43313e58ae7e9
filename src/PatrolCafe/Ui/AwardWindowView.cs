/*
 * Plays the award reveal. Awake checks the required parts, hooks the take-award button and hides
 * everything. Each DoUpdate then reveals the configured elements one by one, each after its own
 * delay measured from when it became current, and runs a money, smile-face or ingredient update as
 * it appears. Groups are shown from the first up to the one at index Level. When the reveal ends,
 * the take-award button appears after its own delay, and a click stays flagged until DoUpdate next
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRARITEC.Audio;
using ModestTree;
using PatrolCafe.Config;
using PatrolCafe.Time;
using UnityEngine;

namespace PatrolCafe.Ui
{
    public class AwardWindowView : BaseWindowView
    {
        [SerializeField]
        private AwardWindowMoneyPlate _moneyPlate;

        [Space]
        [SerializeField]
        private GameObject[] _levelImages;

        [SerializeField]
        private AwardWindowElementView _buttonElementView;
        
        [Space]
        [SerializeField]
        private UnityEngine.UI.Image _magicIngredientImagePlaceholder;
        [SerializeField]
        private UnityEngine.UI.Text _magicIngredientText;
        
        [Space]
        [SerializeField]
        private UnityEngine.UI.Text _label;

        [SerializeField]
        private UnityEngine.UI.Image _smileHandler;

        [SerializeField]
        private AwardWindowElementGroupView[] _windowElements;

        private float[] _moneyMultipliers;
        private int _currentLevel;
        private int _money;
        /// <summary>
        /// Counts down through _moneyMultipliers. It starts at their count, so the first money
        /// reveal shows the unmultiplied sum.
        /// </summary>
        private int _step;
        private int _groupIndex;
        private int _elementIndex;
        private bool _hasMagicIngredients;
        /// <summary>
        /// True while elements are still being revealed; once it is false, DoUpdate waits on the
        /// take-award button instead.
        /// </summary>
        private bool _isFlopping;
        private ITimeProvider _timeProvider;
        
        /// <summary>
        /// Holds when the current element was picked, or when the reveal ended; the delays of
        /// elements and of the button both run from it.
        /// </summary>
        private DateTime _startFlopTime;
        
        private UnityEngine.UI.Button _buttonTakeAward;
        private AwardWindowElementView _currentElement;
        private List<Sprite> _smileFaces;

        public bool IsButtonTakeAwardClicked { get; private set; }
        public int Level { get; set; }
        public ITimeProvider TimeProvider { get => _timeProvider; set => _timeProvider = value; }

        protected override void Awake()
        {
            base.Awake();
            
            // If a required part is missing it is logged and Awake stops here, leaving the button
            // unhooked and nothing hidden.
            if (!CheckNecessaryElements())
            {
                return;
            }
            
            // With no element groups there is nothing to reveal, and _startFlopTime is still its
            // default, so the button's delay has already passed on the first update.
            _isFlopping = _windowElements.Any();

            if (_buttonElementView != null)
            {
                _buttonTakeAward = _buttonElementView.WindowElement.GetComponent<UnityEngine.UI.Button>();
                _buttonTakeAward.onClick.AddListener(OnButtonTakeAwardClick);
            }

            DoReset();
        }

        public override void DoUpdate()
        {
            base.DoUpdate();
            
            if (_isFlopping)
            {
                UpdateElements();
            }
            else if (!_buttonTakeAward.gameObject.activeSelf)
            {
                UpdateTakeAwardButton();
            }

            IsButtonTakeAwardClicked = false;
        }

        public void SetMoney(int money, float[] moneyMultipliers)
        {
            _money = money;
            // Multipliers of 1 or less are dropped. For example, money 10 with [1, 2, 1.5] keeps
            // [2, 1.5] and sets _step to 2.
            _moneyMultipliers = moneyMultipliers
                .Where(mm => mm > 1)
                .ToArray();
            
            _step = _moneyMultipliers.Length;
        }

        public void SetMagicIngredient(MagicIngredientAward magicIngredient)
        {
            if (magicIngredient == null)
            {
                _hasMagicIngredients = false;
                return;
            }
            
            _hasMagicIngredients = true;
            _magicIngredientImagePlaceholder.sprite = magicIngredient.Ingredient.Icon;
            _magicIngredientText.text = magicIngredient.Count.ToString();
        }

        public void SetSmileFaces(ConfigAwards config)
        {
            _smileFaces = config.CookingLevelAwards
                .Select(a => a.Icon)
                .ToList();
        }

        private void OnButtonTakeAwardClick()
        {
            IsButtonTakeAwardClicked = true;
        }

        private void UpdateSmileFace()
        {
            // The face is picked by the current group index, so the config needs at least as many
            // faces as there are revealed groups.
            _smileHandler.sprite = _smileFaces[_groupIndex];
        }
        
        private void UpdateMoneyPlate()
        {
            // Once every multiplier has been applied, any further money element is hidden.
            if (_step < 0)
            {
                _currentElement.WindowElement.SetActive(false);
                return;
            }

            // Traced with money 10 and [2, 1.5]: the first call shows 10 because step 2 is past
            // the end, the next shows ceil(1.5×10)=15, then ceil(2×15)=30, and a fourth call hides
            // the element.
            if (_moneyMultipliers.Length > _step)
            {
                _money = Mathf.CeilToInt(_moneyMultipliers[_step] * _money);
            }

            _moneyPlate.ShowMoney(_money);
            _step--;
        }

        private void UpdateMagicIngredients()
        {
            if (!_hasMagicIngredients)
            {
                _currentElement.WindowElement.SetActive(false);
            }
        }

        private void UpdateTakeAwardButton()
        {
            if (_buttonTakeAward == null || _timeProvider.Now.Subtract(_startFlopTime).TotalSeconds >= _buttonElementView.DelayTime)
            {
                _buttonTakeAward.gameObject.SetActive(true);
                if (_buttonElementView.ElementSound != Sound.None)
                {
                    _buttonElementView.ElementSound.Play();
                }
            }
        }

        private void UpdateElements()
        {
            // The first call only picks element [0][0]. Later calls show the current element once
            // its delay has passed and then pick the next one.
            if (_currentElement == null || _timeProvider.Now.Subtract(_startFlopTime).TotalSeconds >= _currentElement.DelayTime)
            {
                if (_currentElement != null)
                {
                    _currentElement.WindowElement.SetActive(true);
                    CurrentElementUpdate();

                    if (_currentElement.ElementSound != Sound.None)
                    {
                        _currentElement.ElementSound.Stop();
                        _currentElement.ElementSound.Play();
                    }

                    // When nothing is left, the end time is recorded for the button's delay and
                    // revealing stops.
                    if (!TryIncrementIndexes())
                    {
                        _startFlopTime = _timeProvider.Now;
                        _isFlopping = false;
                        return;
                    }
                }
                if (_windowElements[_groupIndex] == null || _windowElements[_groupIndex].ElementGroup[_elementIndex] == null)
                {
                    Debug.LogError($"Award window for {_groupIndex} group and {_elementIndex} index are not specifyed!");
                }
                
                _currentElement = _windowElements[_groupIndex].ElementGroup[_elementIndex];
                _startFlopTime = _timeProvider.Now;
            }
        }

        private void CurrentElementUpdate()
        {
            switch (_currentElement.ElementType)
            {
                case AwardWindowElementViewTypes.MoneyMultiplyer:
                    UpdateMoneyPlate();
                    break;
                case AwardWindowElementViewTypes.SmileFace:
                    UpdateSmileFace();
                    break;
                case AwardWindowElementViewTypes.MagicIngredientsPlate:
                    UpdateMagicIngredients();
                    break;
            }
        }

        /// <summary>
        /// Steps to the next element, wrapping to the first element of the next group. For example,
        /// with Level 1 and groups of 2, 3 and 1 elements, it reveals both elements of group 0 and
        /// all three of group 1, then stops because group 2 is past Level.
        /// </summary>
        private bool TryIncrementIndexes()
        {
            if (_windowElements[_groupIndex].ElementGroup.Length <= ++_elementIndex)
            {
                _elementIndex = 0;
                _groupIndex++;

                return _windowElements.Length > _groupIndex && _groupIndex <= Level;
            }

            return _windowElements[_groupIndex].ElementGroup.Length > _elementIndex;
        }
        
        private bool CheckNecessaryElements()
        {
            // Each missing part is logged before returning, so one run reports all of them.
            bool result = true;
            if (_moneyPlate == null)
            {
                Debug.Log("MoneyPlate does not exists!");
                result = false;
            }

            if (_smileHandler == null)
            {
                Debug.Log("SmileHandler does not exists!");
                result = false;
            }

            if (_buttonElementView == null || _buttonElementView.WindowElement == null)
            {
                Debug.Log("TakeOrderButton does not exists!");
                result = false;
            }
            
            return result;
        }
        
        private void DoReset()
        {
            _moneyPlate.DoReset();
            _smileHandler.gameObject.SetActive(false);
            _buttonTakeAward.gameObject.SetActive(false);

            // Every element starts hidden; UpdateElements activates them as they are revealed.
            _windowElements.ForEach(g => g.ElementGroup.ForEach(e => e.WindowElement.SetActive(false)));
        }
    }
}
