/*
 * Inspector-wired parts of one requirement row: its icon, a check mark, and paired count texts and
 * holders for the enough and not-enough states. The unlock window toggles each pair against
 * itself, so one of each pair is shown at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class RequirementsObjectsView : MonoBehaviour
{
	[SerializeField]
    private Image _image;
    [SerializeField]
    private GameObject _checker;
	[SerializeField]
	private Text _enoughCountText;
	[SerializeField]
	private Text _notEnoughCountText;
	[SerializeField]
	private GameObject _enoughTextObject;
	[SerializeField]
	private GameObject _notEnoughTextObject;

	public Text EnoughCountText => _enoughCountText;
	public Text NotEnoughCountText => _notEnoughCountText;
	public GameObject EnoughGameObject => _enoughTextObject;
	public GameObject NotEnoughGameObject => _notEnoughTextObject;
	public Image Image => _image;
	public GameObject Checker => _checker;
}
