using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

/// <summary>
/// Kayıt ekranında listeden tek bir seçenek seçmek için kullanılan kaydırılabilir açılır liste
/// Btn down ==> listeyi aşağı kaydırmka için
/// Btn up ==> listeyi yukarı kaydırmak için
/// Btn ok ==> listede son karar olarak tıklanılan seçenek
/// StartDrag  ==>mouse down yapıldığında ilk çalışan method
/// StopDrag ==>mouse bırakıldığında çalışan method
/// OnDragging ==> mouse da hareket varsa çalışan method
/// 
// Các hằng số và biến được sử dụng trong đoạn mã trên:
// - ELEMENT_CLASS: Đường dẫn tới lớp phụ thuộc vào phần tử trong Swf.
// - movieClip: Mảng của các movieClip hiển thị lựa chọn dropdown.
// - ids: Mảng chứa các ID của các tùy chọn.
// - isDragging: Biến xác định xem có đang kéo dropdown hay không.
// - currentMousePosition: Vị trí hiện tại của chuột.
// - _minPosition: Vị trí nhỏ nhất có thể di chuyển dropdown.
// - _maxPosition: Vị trí lớn nhất có thể di chuyển dropdown.
// - _maxScroll: Giá trị tối đa cho việc cuộn lên hoặc xuống trong dropdown.
// - btn_down: AnimatedButton để cuộn danh sách xuống.
// - btn_up: AnimatedButton để cuộn danh sách lên.
// - btn_ok: AnimatedButton để xác nhận lựa chọn.
// - isMoving: Biến xác định xem dropdown đang di chuyển hay không.
// - _travelledDistance: Quãng đường di chuyển của dropdown.
// - selectedOption: MovieClip đại diện cho tùy chọn được chọn.

/// </summary>
public class DropDown : BUFAsset
{
    /// <summary>
    /// With a selection, exactly one of these two events fires per OK press. With no selection,
    /// both fire: the plain event gets an empty string and the ID event gets an empty string and id
    /// 0.
    /// </summary>
    public delegate void OnOptionChoosen(string _option);
    public event OnOptionChoosen OnOptionChoosenHandler;

    public delegate void OnOptionChoosenWithID(string _option, int _id);
    public event OnOptionChoosenWithID OnOptionChoosenWithIDHandler;

    private const string ELEMENT_CLASS = "60-Swf/GameUI.swf:asset_DropDownElement";

    private MovieClip[] movieClip;
    private int[] ids;
    private bool isDragging;
    private Vector3 currentMousePosition;
    private float _minPosition;
    private float _maxPosition;
    private float _maxScroll;
    private AnimatedButton btn_down;
    private AnimatedButton btn_up;
    private AnimatedButton btn_ok;
    private bool isMoving;
    private float _travelledDistance;
    private MovieClip selectedOption;

    /// <summary>
    /// Starts hidden. ShowOptions makes it visible and Clean hides it again.
    /// </summary>
    public DropDown(MovieClip _display) : base(_display)
    {
        display.visible = false;
        btn_down = new AnimatedButton(_display.getChildByName<MovieClip>("btn_down"));
        btn_up = new AnimatedButton(_display.getChildByName<MovieClip>("btn_up"));
        btn_ok = new AnimatedButton(_display.getChildByName<MovieClip>("btn_ok"));
        btn_down.display.addEventListener(MouseEvent.MOUSE_DOWN, OnDownList);
        // Releasing or leaving a scroll button clears isMoving. The per-frame mover then unhooks
        // itself on its next run.
        btn_down.display.addEventListener(MouseEvent.MOUSE_UP, OnListCancel);
        btn_down.display.addEventListener(MouseEvent.MOUSE_LEAVE, OnListCancel);
        btn_up.display.addEventListener(MouseEvent.MOUSE_DOWN, OnUpList);
        btn_up.display.addEventListener(MouseEvent.MOUSE_UP, OnListCancel);
        btn_up.display.addEventListener(MouseEvent.MOUSE_LEAVE, OnListCancel);
        btn_ok.display.addEventListener(MouseEvent.CLICK, OnOk);

        btn_ok.txt_label.text = Localization.Localize("Login", "btn_ok");
    }

    /// <summary>
    /// seçenekler listeye ekleniyor, konumları atanıyor ve sürükleme eventları bağlanıyor
    /// </summary>
    public void ShowOptions(string[] listChoice, int[] listID = null)
    {
        // listChoice must hold at least one entry, because element 0 is built unconditionally.
        // When listID is given, it must be parallel to listChoice, because OnOk maps a row index
        // straight into it.
        selectedOption = null;

        display.visible = true;
        MovieClip choice = new MovieClip(ELEMENT_CLASS);


 
        movieClip = new MovieClip[listChoice.Length];

        MovieClip nextElement = null;
        int height = 40;
        ids = listID;
        // Element i ends up at y = 150 + 40*i. For example, the fourth option (i = 3) sits at 270.
        movieClip[0] = choice;
        movieClip[0].x = 165;
        movieClip[0].y = 150;
        movieClip[0].getChildByName<MovieClip>("mc_label").getChildByName<TextField>("txt_label").text = listChoice[0];
        movieClip[0].addEventListener(MouseEvent.CLICK, SelectOption);
        movieClip[0].gotoAndStop(1);
        // Each element's name is its index as text. OnOk parses it back to look up ids.
        movieClip[0].name = "0";
        display.addChild(movieClip[0]);

        for (int i = 1; i < movieClip.Length; i++)
        {
            if (nextElement == null)
            {
                nextElement = choice.newInstance();
            }
            else
            {
                nextElement = nextElement.newInstance();
            }
            display.addChild(nextElement);
            nextElement.x = choice.x;
            nextElement.y = choice.y;
            nextElement.y = nextElement.y + height;
            height += 40;
            nextElement.getChildByName<MovieClip>("mc_label").getChildByName<TextField>("txt_label").text = listChoice[i];
            nextElement.name = i.ToString();
            nextElement.addEventListener(MouseEvent.CLICK, SelectOption);
            nextElement.gotoAndStop(1);
            
            movieClip[i] = nextElement;

            // The scroll range follows the last element. Ten options put the last one at y = 510,
            // giving _maxScroll 150. With one option the loop never runs and this is not
            // recomputed.
            _maxScroll = nextElement.y - 360 > 0 ? nextElement.y - 360 : 0;
        }

        // _minPosition is 150 and the visible window is y 130 to 305, so four rows show at rest
        // (150 to 270).
        _minPosition = choice.y;
        _maxPosition = 325;

        UpdateElementsVisibility();

        // These are added on every call and removed only in Clean.
        display.addEventListener(MouseEvent.MOUSE_DOWN, StartDrag);
        display.addEventListener(MouseEvent.MOUSE_UP, StopDrag);
        display.addEventListener(CEvent.ENTER_FRAME, OnDragging);
    }

    private void OnDownList(CEvent _event)
    {
        isMoving = true;
        display.addEventListener(CEvent.ENTER_FRAME, MoveListDown);
        isDragging = false;
    }

    private void OnUpList(CEvent _event)
    {
        isMoving = true;
        display.addEventListener(CEvent.ENTER_FRAME, MoveListUp);
        isDragging = false;
    }

    private void OnListCancel(CEvent _event)
    {
        isMoving = false;
        isDragging = false;
    }

    /// <summary>
    /// btn down a basılıyken her karede listeyi kaydıran method
    /// </summary>
    /// <param name="_event"></param>
    private void MoveListDown(CEvent _event)
    {
        // Each frame moves all elements up by 10 units and adds the step to _travelledDistance.
        float speed = 10f;


        _travelledDistance += speed;

        // A step is applied only if the first element's new y lies strictly between -(_maxScroll -
        // 40) and _minPosition. Otherwise the whole list stays put this frame.
        if (movieClip[0].y + -(speed) < _minPosition && movieClip[0].y + -(speed) > -(_maxScroll-40)){
            for (int i = 0; i < movieClip.Length; i++)
            {
                var mc = movieClip[i];
                mc.y = mc.y + -(speed);
            }
        }
        UpdateElementsVisibility();

        
        // The check comes after the move, so one more step runs on the frame after release.
        if (!isMoving)
        {
            display.removeEventListener(CEvent.ENTER_FRAME, MoveListDown);
        }
    }

    /// <summary>
    /// btn up a basılıyken listeyi yukarı kaydıran method
    /// </summary>
    /// <param name="_event"></param>
    private void MoveListUp(CEvent _event)
    {
        // Same bounds as MoveListDown with the sign flipped. Because the upper bound is strict, a
        // step that would bring the first element to _minPosition is rejected.
        float speed = -10f;

        _travelledDistance += speed;

        if (movieClip[0].y + -(speed) < _minPosition && movieClip[0].y + -(speed) > -(_maxScroll - 40))
        {
            for (int i = 0; i < movieClip.Length; i++)
            {
                var mc = movieClip[i];
                mc.y = mc.y + -(speed);
            }
        }
        UpdateElementsVisibility();

        if (!isMoving)
        {
            display.removeEventListener(CEvent.ENTER_FRAME, MoveListUp);
        }
    }

    private void StartDrag(CEvent _event)
    {
        isDragging = true;

        // Reset here so SelectOption can tell a tap from a drag that began with this press.
        _travelledDistance = 0f;

        currentMousePosition = Input.mousePosition;
    }

    private void StopDrag(CEvent _event)
    {
        isDragging = false;

        currentMousePosition = Input.mousePosition;
    }

    private void OnDragging(CEvent _event)
    {
        if (isDragging)
        {
            var mousePosition = Input.mousePosition;
            // Input.mousePosition y grows upward, so the delta is negated when applied. This keeps
            // the list moving with the pointer.
            var distance = (mousePosition.y - currentMousePosition.y);

            // The sum is signed, so only a net upward drag above 5 makes SelectOption ignore the
            // click.
            _travelledDistance += distance;

            if (movieClip[0].y + -(distance) < _minPosition && movieClip[0].y + -(distance) > -(_maxScroll - 40))
            {
                for (int i = 0; i < movieClip.Length; i++)
                {
                    var mc = movieClip[i];
                    mc.y = mc.y + -(distance);
                }
            }
            UpdateElementsVisibility();
            currentMousePosition = mousePosition;

            // Ends the drag once the button is no longer held, even if StopDrag never received the
            // release.
            if (!Input.GetMouseButton(0))
            {
                isDragging = false;
            }
        }
    }

    private void UpdateElementsVisibility()
    {
        for (int i = 0; i < movieClip.Length; i++)
        {
            // An element shows only while its y is within [_minPosition - 20, _maxPosition - 20].
            if (movieClip[i].y < _minPosition - 20 || movieClip[i].y > _maxPosition - 20)
            {
                movieClip[i].visible = false;
            }
            else
            {
                movieClip[i].visible = true;
            }
        }
    }

    /// <summary>
    /// tıklanan seçenek seçili olarak işaretleniyor, sürükleme sırasındaki tıklamalar yok sayılıyor
    /// </summary>
    /// <param name="_event"></param>
    private void SelectOption(CEvent _event)
    {
        // Accumulated travel above 5 units means the press was a drag, not a tap.
        if (_travelledDistance > 5f)
        {
            return;
        }

        // Frame 1 is the normal look and frame 2 the selected look. Only one element stays on
        // frame 2.
        if (selectedOption != null)
        {
            selectedOption.gotoAndStop(1);
        }

        // currentTarget is the element whose listener fired, which makes it one of the movieClip
        // entries.
        selectedOption = (MovieClip)_event.currentTarget;
        selectedOption.gotoAndStop(2);
    }

    /// <summary>
    /// listten seçilen değeri kabul eden method
    /// id bir seçili değer varsa geçerli olarak kabul ediyoruz
    /// </summary>
    /// <param name="_event"></param>
    private void OnOk(CEvent _event)
    {
        int index;
        if (selectedOption != null)
        {
            // The ID path needs a non-empty ids array and a numeric name. Otherwise the plain
            // handler receives only the label.
            if (ids != null && ids.Length > 0 && int.TryParse(selectedOption.name, out index))
            {
                // The handler chosen here is invoked without a null check, so a subscriber must be
                // attached before OK is pressed.
                OnOptionChoosenWithIDHandler(selectedOption.
                    getChildByName<MovieClip>("mc_label").
                    getChildByName<TextField>("txt_label").text, ids[index]);
            }
            else
            {
                OnOptionChoosenHandler(selectedOption.
                    getChildByName<MovieClip>("mc_label").
                    getChildByName<TextField>("txt_label").text);
            }
        }
        else
        {
            // With no selection, each attached subscriber receives an empty string; the ID handler
            // also receives id 0.
            if (OnOptionChoosenHandler != null)
            {
                OnOptionChoosenHandler(string.Empty);
            }
            if (OnOptionChoosenWithIDHandler != null)
            {
                OnOptionChoosenWithIDHandler(string.Empty, 0);
            }
        }

        Clean();
    }

    /// <summary>
    /// Liste temizleniyor, elemanlar yok ediliyor
    /// seçim onaylandığında çalışıyor
    /// </summary>
    public void Clean()
    {
        // Requires ShowOptions to have run, since movieClip is null before that. Entries are set
        // to null, so a second Clean without ShowOptions fails on the first element. The
        // scroll-button frame handlers are not removed here; they unhook themselves once isMoving
        // is false.
        display.removeEventListener(MouseEvent.MOUSE_DOWN, StartDrag);
        display.removeEventListener(MouseEvent.MOUSE_UP, StopDrag);
        display.removeEventListener(CEvent.ENTER_FRAME, OnDragging);

        for (int i = 0; i < movieClip.Length; i++)
        {
            movieClip[i].removeEventListener(MouseEvent.CLICK, SelectOption);
            display.removeChild(movieClip[i]);
            movieClip[i] = null;
        }
        display.visible = false;
    }
}
