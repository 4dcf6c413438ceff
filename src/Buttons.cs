using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Immediate-mode button that scales with the screen, can be zoomed or moved within limits, swaps
/// textures on press, cycles animation frames and shows a cooldown overlay. A click is reported
/// through SendMessage on the next FixedUpdate.
/// </summary>
public class Buttons : MonoBehaviour {
	// Use this for initialization
	public int zIndex;
	public string btnName = "Button01";			// Tên button
    public string codeUsing = "None";       // Hạng mục sử dụng
	public Vector2 sizeContentButton = new Vector2 (0, 0);	// Kích thước để mà phóng ra nó
	public Rect border = new Rect (0, 0, 0, 0);	// Đường viền phía ngoài của button
	public Texture backgroundBorderNormal;		// Nền của viền
	public Texture backgroundBorderActive;		// Nền hiệu ứng viền

	public Texture btnTextureNormal;	// Hình ảnh thường khi click đúng mục nào đó
	public Texture btnTextureActive;    // Hình ảnh hoạt động khi click đúng mục nào đó

	private bool bClick = false;		// Click thật

	private Texture imgTemp;			// Bản sao hình test
	private Texture bgTemp;				// Bản sao nền test

	public string textContent = string.Empty; // Nội dung text cần hiện
	public int sizeText = 14;			// Kích thước font hiện những text đó
	public Color colorText = Color.white;// Màu của chữ
	public Font fontText;				// Font chữ thay đổi
	public FontStyle styleText;			// Style chữ
	public TextAnchor anchorText = TextAnchor.MiddleLeft; // Vị trí nội dung text trong control theo dạng (Left-Right-Center - Top-Bottom-Middle)
	public RectOffset marginText;				// Số khoảng cách so với bên ngoài
	public RectOffset paddingText;				// Số khoảng cách với nội dung bên trong
	public Color colorOutlineText = Color.black;// Màu của viền chữ
	public float outlineText = 0f;				// Kích thước viền
	public int timeMore;						// Tạo sự chậm chạp khi chạy hình jpgs

	public Rect location = new Rect(0, 0, 0, 0);	// Vị trí của button đó
	private Rect locaBackground = new Rect(0, 0, 0, 0);	// Vị trí Background button (kết hợp với border)
	public Rect limitButton = new Rect(0, 0, 0, 0);	// Giới hạn khi phóng đại để không cho quá mức cho phép
	public bool autoLoadLocation = false;		// Lưu lại vị trí khi thoát
	
	public bool activeZoom = false;				// Cho phép phóng nó (sau này ứng dụng cho button ngoài bản đồ)
	public bool activeMove = false;				// Cho phép di chuyển vị trí theo ý muốn (sau này ứng dụng cho button ngoài bản đồ)

	public string nameFunction = string.Empty;		// Tên hàm để gọi khi gọi hàm click
	public GameObject eventObject;				// Đối tượng sẽ phát sự kiện
	public List<string> eventValue = new List<string>();	// Giá trị mảng để phát sự kiện tương ứng với click của chuột

	public AudioClip audioClick;				// Âm thành click của chuột
	public bool allowOverlay = true;			// Cho phép hoặc không cho phép lồng nhau
	public bool showAway = true;				// Giấu button ẩn
	public bool activeClick = false;			// Bắt đầu chạm vào nó
	private Vector2 mouseDown = new Vector2 (0, 0); // Lấy tọa độ ban đầu
	private Vector2 tyLe;						// Độ phân giải kích thước màn hình hiện hành so với availableSize
	private Rect locationCopy;					// Lưu lại vị trí ban đầu khi khởi tạo
	private Rect locationOld;					// Vị trí trước đó dùng để khi không cho phép đè nhau sẽ trả nó về vị trí trước đó
	private Rect borderCopy;					// Lưu lại vị trí border
    private int sizeTextCopy;                   // Lưu lại size text
    private RectOffset marginTextCopy;          // Lưu lại khoảng cách lề
    private RectOffset paddingTextCopy;         // Lưu lại khoảng cách bên trong
    private float outlineTextCopy;              // Lưu lại kích thước viền

    public List<Texture> listTextureNormal = new List<Texture>(); // Danh sách hình ảnh
	public int speedRun = 5;					// Số lần run lại hiệu ứng chuyển màu
	private int dRun = 0;						// Biến đếm run
	private int dTexture = 1;					// Biến đếm mảng animation background
	public List<InputDoubleTexture> listNextTexture= new List<InputDoubleTexture>(); // Danh sách hình ảnh 2 và hiệu ứng chuyển tiếp
	public Texture textFrontCool;				// Khi chạy time phía trước sẽ bị che mờ tăng dần
	public Color colorFrontCool = Color.black;	// Màu che mờ kết hợp với textFrontCool dạng màu bắt đầu
	private bool setCooldown = false;			// Có set cooldown hay không)
	private Texture2D frontCooldown;			// Hình cho khói mờ cooldown
	private int secondsCooldown = 5;			// Thời gian bao lâu mới hồi lại (Tính đơn = s)
	private int timeCooldown;					// Thời gian trôi qua là bao nhiu?
	private int runTimeCool = 0;				// Biến sẽ tính giảm dần khi mở
	public string mesCoolDone = string.Empty;	// Tên message function khi cooldown đã ổn
	public int valueSend = 0;					// Giá trị gửi khi cooldown đã ổn
	private bool autoClickDown = false;			// Auto ấn xuống click
	private bool autoClickUp = false;			// Auto ấn lên click
	private bool usingNow = false;				// Nút có đang bật hay không
    public bool checkConditions = false;        // Kiểm tra điều kiện để cho next image
    public bool checkTarget = false;            // Định nghĩa mục tiêu nào đó (Không cho attack khi đang đứng trong chatting...)
    private int dNext = 0;                      // Biến đếm chuyển hiệu ứng hình ảnh

    private void Start () {
		// Scale factors must be read first; every SetNew* call below multiplies by them.
		tyLe = Modules.GetPercentageScenes ();
		// set new location
		SetNewLocation (location);
        // Must run after SetNewLocation, because the border copy is what UpdateButton rescales on
        // each zoom.
        SetNewBorder(border);        // set new border
        SetNewSizeText (sizeText);
        SetNewMarginText (marginText);
        SetNewPaddingText (paddingText);
		SetNewOutlineText (outlineText);
		// Load location
		Rect loca = location;
		if(autoLoadLocation){
			string data = SaveLoadData.LoadData (btnName, true);
			if(data != string.Empty){
				string[] sData = data.Split(';');
				// Saved data is "x;y;width;height" as written by SaveLocation. A record with fewer
				// than four parts or a non-numeric part throws here.
				loca = new Rect(float.Parse(sData[0]), float.Parse(sData[1]), float.Parse(sData[2]), float.Parse(sData[3]));
			}
		}
		// update button
		UpdateButton (loca, true, true);
		// nếu mà nó đang null
		if (eventObject == null) // nếu như không có gắn script(default) thì gửi về cho giá trị đó (Default)
			eventObject = this.gameObject;
		// Khởi tạo
		frontCooldown = new Texture2D(1, 1);
		// A 1x1 texture stretched over the rect gives a solid cooldown shade without any image
		// asset.
		frontCooldown.SetPixel(0, 0, colorFrontCool);
		frontCooldown.Apply();
	}

	// Khi mà thực hiện lưu lại vị trí của nó hiện tại
	public void SaveLocation(){
		// Saves locationOld, the last position UpdateButton accepted, so a rejected overlapping
		// move is never stored.
		string data = locationOld.x+";"+locationOld.y+";"+locationOld.width+";"+locationOld.height;
		SaveLoadData.SaveData (btnName, data, true);
	}

	// Phương thức set vị trí button mới
	public void SetNewLocation(Rect newLocation){
		location = newLocation;
		// The copy is the reference size for later zoom ratios and the target of ResetLocation.
		locationCopy = location;
		locationOld = locationCopy;
		// Update
		SetNewSizeContentButton (sizeContentButton);
	}

	// Phương thức thiết lập kích thước nội dung button
	public void SetNewSizeContentButton(Vector2 newSizeContentButton){
		// set
		sizeContentButton = newSizeContentButton;
		// A zero content size falls back to the button's own size, so a zoom ratio of 1 means
		// unzoomed.
		if (sizeContentButton == Vector2.zero) {
			sizeContentButton = new Vector2(location.width, location.height);
		}
		// update
		SetNewLimitButton(limitButton);
	}

	// Phương thức thiết lập giới hạn biên
	public void SetNewLimitButton(Rect newLimit){
		limitButton = newLimit;
		// An all-zero limit pins min and max to the content size, so zoom has no effect until a
		// real limit is set.
		if (limitButton == new Rect (0, 0, 0, 0)) {
			limitButton = new Rect(sizeContentButton.x, sizeContentButton.y, sizeContentButton.x, sizeContentButton.y);
		}
	}

	// Phương thức set vị trí border mới
	public void SetNewBorder(Rect newBorder){
		border = newBorder;
		borderCopy = border;
	}

	// Set size text mới
	public void SetNewSizeText(int newSize){
        sizeText = newSize;
        // Text size uses the smaller of the two axis ratios so text never outgrows the narrower
        // axis. For example, ratios (1.5, 1.2) turn size 14 into 17.
        float tyLeSize = tyLe.x;
        if (tyLe.y < tyLe.x)
            tyLeSize = tyLe.y;
        sizeText = Mathf.RoundToInt(sizeText * tyLeSize);
        sizeTextCopy = sizeText;
	}

    // Set margin mới
    public void SetNewMarginText(RectOffset newMargin){
        marginText = newMargin;
        if (marginText == null)
            marginText = new RectOffset(0, 0, 0, 0);
        // Horizontal offsets scale by the x ratio and vertical offsets by the y ratio, unlike text
        // size.
        marginText = new RectOffset(Mathf.RoundToInt(marginText.left * tyLe.x), Mathf.RoundToInt(marginText.right * tyLe.x), Mathf.RoundToInt(marginText.top * tyLe.y), Mathf.RoundToInt(marginText.bottom * tyLe.y));
        marginTextCopy = marginText;
    }

    // Set padding mới
    public void SetNewPaddingText(RectOffset newPadding){
        paddingText = newPadding;
        if (paddingText == null)
            paddingText = new RectOffset(0, 0, 0, 0);
        paddingText = new RectOffset(Mathf.RoundToInt(paddingText.left * tyLe.x), Mathf.RoundToInt(paddingText.right * tyLe.x), Mathf.RoundToInt(paddingText.top * tyLe.y), Mathf.RoundToInt(paddingText.bottom * tyLe.y));
        paddingTextCopy = paddingText;
    }

    // Set viền text mới
    public void SetNewOutlineText(float newOutline){
        outlineText = newOutline;
        float tyLeSize = tyLe.x;
        if (tyLe.y < tyLe.x)
            tyLeSize = tyLe.y;
        outlineText = Mathf.RoundToInt(outlineText * tyLeSize);
        outlineTextCopy = outlineText;
    }

	// Tạo lại viền buton (kết hợp với cả việc phóng to và tới lui)
	public void UpdateButton(Rect newLocation, bool zoom, bool move){
		// With neither zoom nor move allowed the call does nothing, so locationOld stays as it
		// was.
		if (!zoom && !move)
			return;
		// Kiểm tra để lưu lại vị trí
		if (!zoom) {
			// Move-only keeps the previous size, and zoom-only keeps the previous position.
			newLocation.width = locationOld.width;
			newLocation.height = locationOld.height;
		}
		else if (!move) {
			newLocation.x = locationOld.x;
			newLocation.y = locationOld.y;
		}
		// nếu vị trí của nó chưa có gì
		if (location == new Rect (0, 0, 0, 0)) {
			SetNewLocation(newLocation);
		}
		// Ratio of the content size to the requested size; the border shrinks or grows by its
		// inverse. For example, content 100 and width 200 give 0.5, which doubles the border.
		Vector2 sizePhongTB = new Vector2 (sizeContentButton.x / newLocation.width, sizeContentButton.y / newLocation.height);

		// Nếu mà nó có phóng to
		border = new Rect (borderCopy.x / sizePhongTB.x, borderCopy.y / sizePhongTB.y, borderCopy.width / sizePhongTB.x, borderCopy.height / sizePhongTB.y);
		border = Modules.SetPercentageRect (border);

		// kiểm tra xem có bị lọt ra ngoài border hay không
		// 1. Left
		if (newLocation.x - border.x / tyLe.x < 0)
			newLocation.x = border.x / tyLe.x;
		// 2. Top
		if (newLocation.y - border.y / tyLe.y < 0)
			newLocation.y = border.y / tyLe.y;
		// 3. Right
		if (newLocation.x + border.width / tyLe.x > Modules.GetKTCScenes ().x - newLocation.width)
			newLocation.x = Modules.GetKTCScenes ().x - newLocation.width - border.width / tyLe.x;
		// 4. Bottom
		if (newLocation.y + border.height / tyLe.y > Modules.GetKTCScenes().y - newLocation.height)
			newLocation.y = Modules.GetKTCScenes().y - newLocation.height - border.height / tyLe.y;
		// kiểm tra xem có vượt quá giới hạn của nó hay không
		if (newLocation.width < limitButton.x)
			newLocation.width = limitButton.x;
		if (newLocation.height < limitButton.y)
			newLocation.height = limitButton.y;
		if (newLocation.width > limitButton.width)
			newLocation.width = limitButton.width;
		if (newLocation.height > limitButton.height)
			newLocation.height = limitButton.height;

		// Gán vị trí mới cho nó
		location = Modules.SetPercentageRect (newLocation);
		// The background rect is the button grown by the border on every side, and it is the area
		// that accepts a press.
		locaBackground = new Rect(location.x - border.x, location.y - border.y, location.width + border.x + border.width, location.height + border.y + border.height);
		// Kiểm tra nếu nó không cho phép đè lên nhau
		if (!allowOverlay) {
			// When overlap is found, the button is redrawn at locationOld through the same clamps
			// and locationOld is not moved, so the rejected position is dropped.
			if (!Modules.CheckListRect(Modules.GetListPointDeath(transform))) {
				if(locationOld != newLocation)
					UpdateButton(locationOld, true, true);
				return;
			} else
				locationOld = newLocation;
		} else
			locationOld = newLocation;

		// Nếu mà có zoom thì thiết lập
		if (!zoom)
			return;
		// Kiểm tra tỷ lệ giữa 2 vị trí
        Vector2 tyLeTO = new Vector2(newLocation.width / locationCopy.width, newLocation.height / locationCopy.height);
		// đổi màu cho nó
		float tyLeTB = tyLeTO.x;
		// Ratios are taken against the size at SetNewLocation, so repeated zooms never compound
		// the rounding.
		if (tyLeTO.y < tyLeTO.x)
			tyLeTB = tyLeTO.y;
		sizeText = Mathf.RoundToInt(sizeTextCopy * tyLeTB);
        marginText = new RectOffset(Mathf.RoundToInt(marginTextCopy.left * tyLeTO.x), Mathf.RoundToInt(marginTextCopy.right * tyLeTO.x), Mathf.RoundToInt(marginTextCopy.top * tyLeTO.y), Mathf.RoundToInt(marginTextCopy.bottom * tyLeTO.y));
        paddingText = new RectOffset(Mathf.RoundToInt(paddingTextCopy.left * tyLeTO.x), Mathf.RoundToInt(paddingTextCopy.right * tyLeTO.x), Mathf.RoundToInt(paddingTextCopy.top * tyLeTO.y), Mathf.RoundToInt(paddingTextCopy.bottom * tyLeTO.y));
		// The outline is not rounded here, unlike in SetNewOutlineText.
		outlineText = outlineTextCopy * tyLeTB;
	}
	
	// Reset lại button đó về nguyên vị trí ban đầu
	public void ResetLocation(){
		UpdateButton (locationCopy, true, true);
	}

	// Update is called once per frame
	void Update () {
        // Nếu là không show thì ẩn luôn
        if (!showAway)
            return;
        // Check hiệu cứng trang...
        if (!Modules.EffectPageIsDone(transform))
            return;
        // Not touch that
        if (Modules.MessageBoxIsShow(transform))
            return;
        // Nếu đang mở chat thì cho ẩn luôn
        else if (Modules.chatShow)
            return;

        /***********************************
         * CHECK CHẠM VÀO
         */
        if (Input.GetMouseButtonDown(0) || autoClickDown){
            // IMGUI's y axis runs from the top and Input's from the bottom, so y is flipped.
            mouseDown = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            // Nếu như tự ấn
            if (autoClickDown)
                mouseDown = new Vector2(location.x + (location.width / 2), location.y + (location.height / 2));
			// An automatic press counts as a touch at the button's centre and is consumed once.
			autoClickDown = false;
            if (locaBackground.Contains (mouseDown)) {
                // Check có thể click được hay không
                if (!Modules.CheckCanToClick(transform, mouseDown, btnName, zIndex))
                    return;
				// Only a press inside the background arms the release; a release without an armed
				// press is ignored.
				activeClick = true;
            }
            // ở đây là check Image2 để thay đổi Image 1 theo kiểu từ Image1 chuyển sang Image2
            if (location.Contains (mouseDown) && !bClick) {
                // Two-image toggling applies only when there is no frame animation list.
                if (listNextTexture.Count > 0 && listTextureNormal.Count == 0)
                {
                    if (dNext >= 0 && dNext < listNextTexture.Count)
                    {
                        // Nếu hình Image Two có khác null thì mới gán
                        if (listNextTexture[dNext].textTwo != null)
                            btnTextureActive = listNextTexture[dNext].textTwo;
                    }
                }
                // Lưu lại các dạng nề test
                imgTemp = btnTextureNormal; // Hình để test
                // The normal textures are kept aside so the release can restore them after the
                // pressed look.
                bgTemp = backgroundBorderNormal; // nền để test
                // Gán nếu là cho hình mình bấm trúng
                btnTextureNormal = btnTextureActive;
                backgroundBorderNormal = backgroundBorderActive;
            }
        }
        // Nhả ra
		// Check nhả ra click
        if (Input.GetMouseButtonUp(0) || autoClickUp){
			// Return rather than skip, so the release work below never runs for a press that
			// started elsewhere.
			if(activeClick == false) {
				// An automatic release goes with its press, even a refused one.
				autoClickUp = false;
				return;
			}
			activeClick = false;
            Vector2 mouseUp = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            if (autoClickUp)
                mouseUp = new Vector2(location.x + (location.width / 2), location.y + (location.height / 2));
			autoClickUp = false;
			// Phục hồi hình ban đầu
			if(imgTemp != null)
                btnTextureNormal = imgTemp; // Phục hồi
			if(bgTemp != null)
                backgroundBorderNormal = bgTemp; // Phục hoi
            // Lấy độ lớn một vòng tròn đề check vẫn còn ở trong button hay không
            float rangeMove = Vector2.Distance(mouseUp, mouseDown);
            // Xem mà ở vị trí nào đó đúng như lúc ban đầu không
            if (rangeMove <= Modules.GetRadiusClick() && location.Contains(mouseUp) && !bClick){
				// Nếu mà hiệu ứng next image có check xuất hiện đủ điều kiện mới click (Vd: Attack phải target mới chạy...)
				if(!checkConditions)
					NextImageButton();
				// Gọi hàm
				bClick = true;
                // Check âm thanh có hay không
                if (audioClick != null)
                    AudioSource.PlayClipAtPoint(audioClick, transform.position, Modules.volumeASound);
            }
        }
	}

    // Phương thức chuyển đổi image theo cặp 2 texture
    public void NextImageButton(){
        if (listNextTexture.Count > 0 && listTextureNormal.Count == 0)
        {
            // Wraps to the first pair after the last pair, so the pairs cycle in order.
            dNext++;
            if (dNext >= listNextTexture.Count)
                dNext = 0;
            // Nếu hình Image One có khác null thì mới gán lại
            if (listNextTexture[dNext].textOne != null)
                btnTextureNormal = listNextTexture[dNext].textOne;
            usingNow = false;
        }
    }

	// Phương thức auto click
	public void ClickAuto(){
		// Both flags are set together, so the next Update performs a full press and release at the
		// centre.
		autoClickDown = true;
		autoClickUp = true;
	}

	// Vẽ button
	void OnGUI () {
		// kiểm tra coi có dọn dẹp lại
		if(showAway == false)
			return;

		// Lower depth draws on top, so zIndex sets stacking between buttons.
		GUI.depth = zIndex;

		// Draw nền border button
		if (backgroundBorderNormal != null)
			GUI.DrawTexture(locaBackground, backgroundBorderNormal);

		// Draw hình
        if (btnTextureNormal != null)
            GUI.DrawTexture(location, btnTextureNormal);

		// Kiểm tra cooldown trước khi render
		if (setCooldown) {
			// Hình đè lên để trang trí
			if(textFrontCool != null)
				GUI.DrawTexture(location, textFrontCool);
			// Vẽ khói
			float height = location.height * runTimeCool / timeCooldown;
			Rect rectFrontColor = new Rect(location.x, location.y + (location.height - height), location.width, height);
			GUI.DrawTexture(rectFrontColor, frontCooldown);
		}

		// Nếu như show text
		if (textContent != string.Empty) {
			// A fresh style is built each draw so scaled size, margin and padding always apply.
			GUIStyle style = new GUIStyle(GUI.skin.label);
            if (fontText != null)
                style.font = fontText;
            style.fontStyle = styleText;
			style.fontSize = sizeText;
			style.alignment = anchorText;
			style.normal.textColor = colorText;
            style.margin = marginText;
            style.padding = paddingText;
			// có outline hoặc không
			if(outlineText > 0)
				ShadowAndOutline.DrawOutline(location, textContent, style, colorOutlineText, colorText, outlineText, false);
			else
            	GUI.Label(location, textContent, style);
		}
	}

    // Update is called once per frame
    void FixedUpdate () {
		// Check click
		if (setCooldown) {
			// Tick-based countdown; reaching zero clears the cooldown and sends mesCoolDone.
			if(runTimeCool <= 0)
				RefreshButtonCooldown();
			else{
				// Set thời gian cooldown sẽ run lại
				if(!Modules.reduceEffect)
					textContent = Modules.TimePerFrameToSeconds(runTimeCool).ToString();
				else
					textContent = string.Empty;
				// Giảm dần
				runTimeCool--;
			}
		}
		// Click run
		if (bClick) {
			bClick = false;
			// The click is handled in FixedUpdate, so it can arrive up to one physics step after
			// the touch.
			if(nameFunction != string.Empty)
				eventObject.SendMessage(nameFunction, eventValue);
		} else if (listTextureNormal.Count > 1){ // Nếu có nhiều hình ảnh nền cho nó
			// Nếu đủ giá trị run
			if(dRun >= speedRun){
                dRun = 0; // reset
                // Indices past the list fall back to frame 0, so timeMore extra counts hold the
                // first frame longer.
                int indexFrame = dTexture;
                if (indexFrame > (listTextureNormal.Count - 1))
                    indexFrame = 0;
                btnTextureNormal = listTextureNormal[indexFrame];
				dTexture++; // Tăng lên để run sang hình khác
				// With 3 frames and timeMore 2, the counter runs 0 to 4 and each step lasts
				// speedRun+1 ticks.
				if(dTexture >= listTextureNormal.Count + timeMore)
					dTexture = 0;
            }
			dRun++; // Cứ tăng
        }
    }

	// Phương thức set cooldown button theo giây
	public void SetButtonCooldown(int secondsValue){
		setCooldown = true;
		usingNow = false;
        checkTarget = false;
		secondsCooldown = secondsValue;
		// Seconds are converted to physics ticks, because runTimeCool decreases once per
		// FixedUpdate.
		timeCooldown = Modules.SecondsToTimePerFrame (secondsCooldown); // Thời gian bao lâu phải re cooldown
		// Khởi tạo giá trị cooldown mới
		runTimeCool = timeCooldown;
	}

	// Reset button
	public void RefreshButtonCooldown(){
		setCooldown = false;
		usingNow = false;
        checkTarget = false;
		textContent = string.Empty;
		runTimeCool = 0;
        // Gửi message
        if (mesCoolDone != string.Empty)
            eventObject.SendMessage(mesCoolDone, valueSend);
    }

	// Phương thức kiểm tra kết thúc
	public bool IsCooldown(){
		return setCooldown;
	}

	// Phương thức kiểm tra như là nút của thằng đó có đang bật hay không
	public bool IsUsing(){
		return usingNow;
	}

	// Set nó thành bât
	public void SetUsing(){
		usingNow = true;
	}

	// Reset lại button về ban đầu
	public void ResetButton(bool removeCooldown=false){
		dNext = 0;
		// Nếu như texture có danh sách nhiều next hình ảnh
		if (listNextTexture != null && listNextTexture.Count > 0)
			btnTextureNormal = listNextTexture[dNext].textOne;
		// Kiẻm tra xem có setting cooldown hay không
		if(removeCooldown){
			setCooldown = false;
			textContent = string.Empty;
			runTimeCool = 0;
		}
	}

	// Phương thức lấy location để kiểm tra coi ở ngoài có dính chưởng hay không (và kiểm tra cả border)
	public Rect GetLocationDeath(){
		return locaBackground;
	}

	// Phương thức lấy ở bên trong (để tấn công)
	public Rect GetLocationAttack(){
		return location;
	}

	// Phương thức lấy location chuẩn
	public Rect GetLocationStandard(){
		// Divides by the screen ratios to return the rect in the unscaled reference layout.
		return new Rect(location.x / tyLe.x, location.y / tyLe.y, location.width / tyLe.x, location.height / tyLe.y);
	}
}
