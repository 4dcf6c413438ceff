/*
 * Holds the game's user-facing text as static lists in which the position of an entry selects the
 * language. In each two-entry list, index 0 is English and index 1 is Vietnamese, so a single
 * language index picks matching text from any field. The two nested lists, listName and
 * otherListLoading, follow the same rule at their outer level and hold a pool of names or a run of
 * animation frames inside each language. No methods run here. Every list is built by a field
 * initializer when the class is first touched, and no field reads another, so the textual order of
 * the fields has no effect.
 */
using System.Collections.Generic;

/// <summary>
/// Every field is public, static and not readonly, so any code can reassign a field or edit a list
/// in place, and all later readers see the change. Adding a language means appending one entry to
/// each list, including every inner list of the nested fields. If any list is missed, reading it at
/// the new index throws ArgumentOutOfRangeException, for example index 2 on a list that still holds
/// two entries.
/// </summary>
public static class AllTextLanguage {
    /// <summary>
    /// The outer index is the language, and each inner list is a pool of names. Both pools hold 32
    /// entries, so an index from 0 to 31 is valid in either language. Resizing one pool without the
    /// other makes some indexes valid in one language and out of range in the other. Several
    /// Vietnamese entries are two words, so a name read from here can contain a space.
    /// </summary>
    public static List<List<string>> listName = new List<List<string>>
    {
        new List<string>
        {
            "Oliver", "William", "Jack", "Noah", "James", "Thomas", "Lucas", "Isaac", "Ethan", "Alexander",
			"Jacob", "Lachlan", "Samuel", "Harrison", "Joshua", "Henry", "Liam", "Cooper", "Benjamin", "Charlie",
			"Smith", "Anderson", "Clark", "Wright", "Mitchell", "Christopher", "Ronald", "Mary", "Lisa", "Michelle",
			"Laura", "Sarah"
        },
        new List<string>
        {
            "Truong Mai", "Hoang", "Luong", "Tran Mai", "Dung Van", "Quang Anh", "Hieu Lanh", "Minh Binh",
			"Truong Phi", "Tan Tot", "Khanh Tang", "Phuong Ban", "Yen Cho", "Phong", "Huy Ha", "Dung Duc",
			"Thuan Na", "Vu Khanh", "Cuong Hop", "Trinh Tinh", "Long", "Trung Lung", "Trung", "Thang",
			"Tho", "Thuyen", "Mac Han", "Phuong", "Manh", "Nhuong", "Hang", "Trang"
        }
    };

    /// <summary>
    /// Dialog text is split into a title field and a content field, here paired with
    /// menuContentQuitGame. A dialog that shows both reads the same language index from each, so
    /// the two lists must keep the same language order.
    /// </summary>
    public static List<string> menuTitleQuitGame = new List<string>
    {
        "QUIT GAME",
        "THOÁT RA"
    };

    public static List<string> menuContentQuitGame = new List<string>
    {
        "Are you sure exit game?",
        "Bạn có chắc muốn thoát?"
    };

    public static List<string> menuTitleFirstGame = new List<string>
    {
        "READ INSTRUCTIONS",
        "ĐỌC HƯỚNG DẪN"
    };

    /// <summary>
    /// Paragraph-length texts like this one carry no line breaks. Wrapping is left to whatever
    /// displays them, and the Vietnamese text is noticeably longer than the English one.
    /// </summary>
    public static List<string> menuContentFirstGame = new List<string>
    {
        "This is the first time you play this game, so I recommend you read the instructions before you to the game, so it will help you understand the game content and how to play.",
        "Đây là lần đầu tiên bạn chơi trò chơi này, vì vậy tôi khuyên bạn hãy đọc hướng dẫn trước khi vào chơi, như vậy nó sẽ giúp bạn hiểu rõ được nội dung trò chơi và cách chơi."
    };

    public static List<string> menuTitleRateGame = new List<string>
    {
        "RATING GAME",
        "XẾP HẠNG TRÒ CHƠI"
    };

    public static List<string> menuContentRateGame = new List<string>
    {
        "The game continues to develop, build more characters, items, skills ... We wish you rate this game 5 stars to support us. Thank you!",
        "Trò chơi vẫn tiếp tục phát triển, xây dựng thêm nhân vật, vật phẩm, kỹ năng... Chúng tôi mong bạn xếp hạng trò chơi này 5 sao để ủng hộ chúng tôi. Xin cảm ơn bạn!"
    };

    public static List<string> menuTitleShareGame = new List<string>
    {
        "SHARE GAME",
        "CHIA SẺ TRÒ CHƠI"
    };

    /// <summary>
    /// Half of a message that is split around a diamond amount; menuContentShareGameEnd supplies
    /// the rest. Neither half has a leading or trailing space, so the code that joins them adds the
    /// spacing. With an amount of 50 and single spaces, the English reads "You will receive 50
    /// diamonds immediately after sharing ...".
    /// </summary>
    public static List<string> menuContentShareGameBegin = new List<string>
    {
        "You will receive",
        "Bạn sẽ nhận được"
    };

    /// <summary>
    /// Starts at the unit word, so it only reads correctly after the Begin fragment and a number.
    /// Changing the amount does not touch either fragment.
    /// </summary>
    public static List<string> menuContentShareGameEnd = new List<string>
    {
        "diamonds immediately after sharing this game on your facebook. Do you want to do?",
        "kim cương ngay sau khi chia sẻ trò chơi này trên facebook của bạn. Bạn có muốn thực hiện không?"
    };

    public static List<string> menuTitleOnlineMode = new List<string>
    {
        "ONLINE MODE",
        "CHẾ ĐỘ TRỰC TUYẾN"
    };

    public static List<string> menuContentOnlineMode = new List<string>
    {
        "Online mode is in the process testing and development, if you feel the delay, lag please switch to offline mode to play with friends in the same network.",
        "Chế độ trực tuyến đang trong giai đoạn thử nghiệm và phát triển, nếu bạn thấy hiện tượng giật, lag vui lòng chuyển sang chế độ ngoại tuyến để chơi với bạn bè trong cùng mạng."
    };

    /// <summary>
    /// Generic dialog button labels, kept apart from the dialog texts so one label can serve many
    /// dialogs.
    /// </summary>
    public static List<string> menuButCancel = new List<string>
    {
        "Cancel",
        "Hủy bỏ"
    };

    public static List<string> menuButOK = new List<string>
    {
        "OK",
        "Được"
    };

    public static List<string> menuButLater = new List<string>
    {
        "Later",
        "Để sau"
    };

    public static List<string> menuButNever = new List<string>
    {
        "Never",
        "Đừng hỏi"
    };

    public static List<string> menuTextCreateGame = new List<string>
    {
        "PLAY",
        "CHƠI"
    };

    /// <summary>
    /// The \n escape splits the button label over two lines. The break sits at a different place in
    /// each language, so each string controls its own layout.
    /// </summary>
    public static List<string> menuTextHeroConstruction = new List<string>
    {
        "Hero\nConstruction",
        "Xây dựng\nNhân vật"
    };

    public static List<string> menuTextOption = new List<string>
    {
        "Option",
        "Cài đặt"
    };

    /// <summary>
    /// Here only the Vietnamese entry contains a line break. The English "Help" stays on one line,
    /// so the two languages can render at different heights in the same button.
    /// </summary>
    public static List<string> menuTextInformation = new List<string>
    {
        "Help",
        "Trợ\nGiúp"
    };

    public static List<string> menuTextQuit = new List<string>
    {
        "QUIT",
        "THOÁT"
    };

    /// <summary>
    /// Header of the game-setup screen. The fields from here to the chat labels share the "setting"
    /// prefix and belong to room creation and joining.
    /// </summary>
    public static List<string> settingTileSetting = new List<string>
    {
        "GAME OPTION",
        "TẠO TRÒ CHƠI"
    };

    public static List<string> settingPlayName = new List<string>
    {
        "Your name:",
        "Tên bạn:"
    };

    public static List<string> settingJoinRoom = new List<string>
    {
        "Join room:",
        "Vào phòng:"
    };

    public static List<string> settingCreateRoom = new List<string>
    {
        "Create room:",
        "Tạo phòng:"
    };
    
    public static List<string> settingMaxPlayerLabel = new List<string>
    {
        "Max player",
        "Số người"
    };

    public static List<string> settingJoinRandomRoom = new List<string>
    {
        "Join random:",
        "Vào ngẫu nhiên:"
    };

    public static List<string> settingNoGamesAvailable = new List<string>
    {
        "No room available",
        "Chưa có phòng nào"
    };

    public static List<string> settingButRoomList = new List<string>
    {
        "ROOM LIST",
        "DANH SÁCH PHÒNG"
    };
    
    public static List<string> settingRoomName = new List<string>
    {
        "Room name",
        "Tên phòng"
    };
    
    /// <summary>
    /// Default player name. It holds the same text as heroNoNameInfor, but the two fields are
    /// separate list instances, so editing one does not change the other.
    /// </summary>
    public static List<string> settingPlayerName = new List<string>
    {
        "No Name",
        "Vô Danh"
    };

    /// <summary>
    /// Same text as settingButJoin. The fields are independent, so a wording change must be made in
    /// both if they are to stay alike.
    /// </summary>
    public static List<string> settingButJoinRoom = new List<string>
    {
        "JOIN",
        "VÀO"
    };

    public static List<string> settingButCreateRoom = new List<string>
    {
        "CREATE",
        "TẠO"
    };

    public static List<string> settingButJoinRandom = new List<string>
    {
        "JOIN RANDOM",
        "VÀO NGẪU NHIÊN"

    };

    public static List<string> settingButJoin = new List<string>
    {
        "JOIN",
        "VÀO"
    };

    public static List<string> settingButTeam = new List<string>
    {
        "TEAM",
        "ĐỘI"
    };

    public static List<string> settingButKick = new List<string>
    {
        "KICK",
        "SÚT"
    };

    public static List<string> settingSetting = new List<string>
    {
        "SETTING MAP",
        "THIẾT LẬP BẢN ĐỒ"
    };

    public static List<string> settingCustomTeam = new List<string>
    {
        "CUSTOM TEAM",
        "TÙY CHỌN ĐỘI"
    };

    /// <summary>
    /// Paired with settingButOnlyMid as two labels for one map-lane choice. settingButUseForest and
    /// settingButNoForest form a second pair of the same kind.
    /// </summary>
    public static List<string> settingButFullLan = new List<string>
    {
        "FULL ROUTE",
        "ĐỦ LÀN"
    };

    public static List<string> settingButOnlyMid = new List<string>
    {
        "ONLY MID",
        "LÀN GIỮA"
    };

    public static List<string> settingButUseForest = new List<string>
    {
        "USE FOREST",
        "CÓ RỪNG"
    };

    public static List<string> settingButNoForest = new List<string>
    {
        "NO FOREST",
        "BỎ RỪNG"
    };

    public static List<string> settingButExit = new List<string>
    {
        "EXIT",
        "THOÁT"
    };

    /// <summary>
    /// Both languages hold the same text. The list still needs its second entry so that index 1
    /// resolves.
    /// </summary>
    public static List<string> settingButChat = new List<string>
    {
        "CHAT",
        "CHAT"
    };

    public static List<string> settingButStart = new List<string>
    {
        "START",
        "BẮT ĐẦU"
    };

    public static List<string> settingTileMesValue = new List<string>
    {
        "DATA INVALID",
        "DỮ LIỆU SAI"
    };

    /// <summary>
    /// The message states a 3 to 20 character limit, but nothing in this class enforces it. Editing
    /// these numbers changes only the wording, not any length check.
    /// </summary>
    public static List<string> settingContMesLenght = new List<string>
    {
        "Your name and the name of the room is limited to 3 to 20 characters, please update!",
        "Tên bạn và tên phòng được giới hạn từ 3 đến 20 ký tự, vui lòng cập nhật lại!"
    };

    public static List<string> settingTileMesError = new List<string>
    {
        "ERROR CONNECTION",
        "LỖI KẾT NỐI"
    };

    public static List<string> settingTileMesWarning = new List<string>
    {
        "WARNING",
        "CẢNH BÁO"
    };

    /// <summary>
    /// The suffixes 1 to 8 on these error texts exist only in the field names. Nothing here ties
    /// them to error codes, so any such mapping lives wherever the fields are read by name.
    /// </summary>
    public static List<string> settingContMesError1 = new List<string>
    {
        "Game room has been made available, please refresh the list of rooms.",
        "Phòng này đã được khởi tạo, vui lòng nhấn nút danh sách phòng để làm mới."
    };

    public static List<string> settingContMesError2 = new List<string>
    {
        "Game room has been canceled, please refresh the list of rooms.",
        "Phòng này đã bị hủy bỏ, vui lòng nhấn nút danh sách phòng để làm mới."
    };

    public static List<string> settingContMesError3 = new List<string>
    {
        "Asynchronous version of the game, please check the version of the game or create another room.",
        "Phiên bản game không đồng bộ, vui lòng kiểm tra lại phiên bản game hoặc tạo phòng khác."
    };

    public static List<string> settingContMesError4 = new List<string>
    {
        "The current version can not be used.",
        "Phiên bản hiện tại chưa thể sử dụng."
    };

    public static List<string> settingContMesError5 = new List<string>
    {
        "The number of players exceeds the limit allowed, please check back.",
        "Số lượng người chơi vượt quá giới hạn cho phép, vui lòng kiểm tra lại."
    };

    public static List<string> settingContMesError6 = new List<string>
    {
        "This room does not exist, please create a new room.",
        "Phòng này chưa tồn tại, vui lòng tạo phòng mới."
    };

    public static List<string> settingContMesError7 = new List<string>
    {
        "This room is in the battle, please check the other rooms or create new rooms.",
        "Phòng này đang trong trận chiến, vui lòng chọn phòng khác hoặc tạo phòng mới."
    };

    /// <summary>
    /// First of three fragments around two version values. The order is 8A, the room's version, 8B,
    /// the local version, then 8C. 8A and 8B end without punctuation, and 8C begins a new sentence,
    /// so the joining code supplies the spaces and the full stop after the second version.
    /// </summary>
    public static List<string> settingContMesError8A = new List<string>
    {
        "This room is using version game",
        "Phòng này đang sử dụng phiên bản trò chơi"
    };

    public static List<string> settingContMesError8B = new List<string>
    {
        "while your game version is",
        "trong khi phiên bản trò chơi của bạn là"
    };

    /// <summary>
    /// Final fragment of the version-mismatch message. It is a complete sentence and follows the
    /// local version value.
    /// </summary>
    public static List<string> settingContMesError8C = new List<string>
    {
        "If your version game is old, please update to the latest version.",
        "Nếu phiên bản trò chơi của bạn đã cũ, vui lòng cập nhật phiên bản mới nhất."
    };

    public static List<string> settingChatButSendTeam = new List<string>
    {
        "TO TEAM",
        "GỬI ĐỘI"
    };

    public static List<string> settingChatButSendAll = new List<string>
    {
        "TO ALL",
        "GỬI TẤT"
    };

    public static List<string> settingChatHost = new List<string>
    {
        "Host",
        "Máy chủ"
    };

    /// <summary>
    /// Lowercase fragment meant to follow a player name, so the full line reads "&lt;name&gt; was
    /// leaving the game."
    /// </summary>
    public static List<string> settingMesOutGame = new List<string>
    {
        "was leaving the game.",
        "đã thoát khỏi trò chơi."
    };
    public static List<string> settingVersion = new List<string>
    {
        "Version",
        "Phiên bản"
    };

    /// <summary>
    /// Both entries embed the same support contact. Changing the contact means editing both
    /// strings.
    /// </summary>
    public static List<string> settingNetworkNote = new List<string>
    {
        "If you find errors or have any questions in game, please send the address support@game-help.example. Thank!",
        "Nếu bạn thấy lỗi hay bất kỳ thắc mắc nào trong trò chơi, vui lòng gửi tới support@game-help.example. Cảm tạ!"
    };

    /// <summary>
    /// Titles for the three in-game board panels. The fields from here down to boardNotEnoughItem
    /// share the "board" prefix.
    /// </summary>
    public static List<string> boardTitleInforShopText = new List<string>
    {
        "SHOP",
        "CHỢ HÀNG"
    };

    public static List<string> boardTitleInforCharacterText = new List<string>
    {
        "INFORMATION",
        "THÔNG TIN"
    };

    public static List<string> boardTitleInforSettingText = new List<string>
    {
        "SETTING",
        "CÀI ĐẶT"
    };

    public static List<string> boardButBuyText = new List<string>
    {
        "BUY",
        "MUA"
    };

    public static List<string> boardButSellText = new List<string>
    {
        "SELL",
        "BÁN"
    };
    
    public static List<string> boardButDropText = new List<string>
    {
        "DROP",
        "VỨT"
    };

    public static List<string> boardButNextText = new List<string>
    {
        "NEXT",
        "TIẾP"
    };

    public static List<string> boardButBackText = new List<string>
    {
        "BACK",
        "SAU"
    };

    public static List<string> boardLabNameText = new List<string>
    {
        "NAME:",
        "TÊN:"
    };

    public static List<string> boardLabDescribeText = new List<string>
    {
        "DETAILS:",
        "CHI TIẾT:"
    };

    public static List<string> boardLabCostText = new List<string>
    {
        "COST:",
        "GIÁ:"
    };
    
    /// <summary>
    /// Label ending in a colon, like the other board labels. The value is shown after it.
    /// </summary>
    public static List<string> boardLabMaxUse = new List<string>
    {
        "EQUIP MAXIMUN:",
        "TRANG BỊ TỐI ĐA:"
    };

    public static List<string> boardLabGoldText = new List<string>
    {
        "Gold",
        "Vàng"
    };

    /// <summary>
    /// Long default description for the shop panel. As with other long texts, it holds no line
    /// breaks.
    /// </summary>
    public static List<string> boardInforShopDefault = new List<string>
    {
        "Professionals trade in equipment and combat support weapons, all kinds of goods have the power to them, choosing items matching your tactics in order to combat the most efficient, good luck plum.",
        "Chuyên buôn bán các loại thiết bị, vũ khí hỗ trợ chiến đấu, các loại mặt hàng đều có sức mạnh kết hợp, hãy lựa chọn các mặt hàng phù hợp với chiến thuật của bạn để có thể chiến đấu hiệu quả nhất, chúc may mắn."
    };

    public static List<string> boardInforCharacterDefault = new List<string>
    {
        "No information.",
        "Không có thông tin nào."
    };

    public static List<string> boardBMusicText = new List<string>
    {
        "Background music",
        "Âm nhạc nền"
    };

    public static List<string> boardASoundText = new List<string>
    {
        "Action sound",
        "Âm hành động"
    };

    public static List<string> boardLanguageText = new List<string>
    {
        "Language",
        "Ngôn ngữ"
    };

    public static List<string> boardTypeFogText = new List<string>
    {
        "Type smooth fog",
        "Kiểu sương mượt"
    };

    public static List<string> boardReduceEffectText = new List<string>
    {
        "Reduce Effect",
        "Cắt giảm hiệu ứng"
    };

    public static List<string> boardShowHealthText = new List<string>
    {
        "Show Health and Mana",
        "Hiển thị thanh máu"
    };

    public static List<string> boardValueSpeedText = new List<string>
    {
        "Speed in game",
        "Tốc độ trò chơi"
    };

    public static List<string> boardValueLightText = new List<string>
    {
        "Light in game",
        "Ánh sáng trò chơi"
    };

    public static List<string> boardAlowMoveText = new List<string>
    {
        "Allow move button",
        "Sử dụng nút di động"
    };

    public static List<string> boardResetButtonText = new List<string>
    {
        "Reset button default",
        "Vị trí nút mặc định"
    };

    /// <summary>
    /// Each language's name is written in that language. Reading this list with the current index
    /// shows the active language: index 0 gives "ENGLISH" and index 1 gives "VIỆT NAM".
    /// </summary>
    public static List<string> boardLanguageButText = new List<string>
    {
        "ENGLISH",
        "VIỆT NAM"
    };

    /// <summary>
    /// On/off labels shared by the boolean settings listed above, such as background music and
    /// action sound.
    /// </summary>
    public static List<string> boardOnText = new List<string>
    {
        "ON",
        "BẬT"
    };

    public static List<string> boardOffText = new List<string>
    {
        "OFF",
        "TẮT"
    };

    public static List<string> boardPauseText = new List<string>
    {
        "PAUSE",
        "TẠM DỪNG"
    };

    public static List<string> boardResumeText = new List<string>
    {
        "RESUME",
        "TIẾP TỤC"
    };

    public static List<string> boardDefaultText = new List<string>
    {
        "DEFAULT",
        "MẶC ĐỊNH"
    };

    public static List<string> boardNotEnoughGold = new List<string>
    {
        "You do not have enough gold to buy items. Please come back later.",
        "Bạn không có đủ vàng để mua mặt hàng này. Vui lòng quay lại sau."
    };

    /// <summary>
    /// The message states a limit of six equipped items. This class does not enforce it, so the
    /// count in the text must be kept in step by hand.
    /// </summary>
    public static List<string> boardNotEnoughSlot = new List<string>
    {
        "Not enough storage space! You can only equip maximum six items in the battle.",
        "Không đủ chỗ chứa! Bạn chỉ có thể trang bị tối đa 6 mặt hàng trong trận chiến."
    };

    public static List<string> boardNotEnoughItem = new List<string>
    {
        "To be able to use this item, you must make sure not to exceed the amount allowed and you must have all the required items.",
        "Để có thể sử dụng mặt hàng này, bạn phải đảm bảo không được vượt quá số lượng cho phép và bạn phải có đầy đủ các mặt hàng được yêu cầu."
    };

    public static List<string> heroTitleLevelText = new List<string>
    {
        "LEVEL:",
        "CẤP ĐỘ:"
    };

    public static List<string> heroTitleExpText = new List<string>
    {
        "EXP:",
        "KN:"
    };

    public static List<string> heroTitleMoneyText = new List<string>
    {
        "MONEY:",
        "TIỀN:"
    };

    /// <summary>
    /// Same text as heroTitleDiamondText but a separate field. A header and a detail label can
    /// therefore differ if one is edited.
    /// </summary>
    public static List<string> heroTitleDiamondTotalText = new List<string>
    {
        "DIAMOND:",
        "KIM CƯƠNG:"
    };

    public static List<string> heroButDetailsText = new List<string>
    {
        "Details",
        "Chi tiết"
    };

    public static List<string> heroButUseNowText = new List<string>
    {
        "Use now",
        "Dùng ngay"
    };

    public static List<string> heroButTakeOffText = new List<string>
    {
        "Take off",
        "Bỏ ra"
    };
    
    public static List<string> heroButSellItText = new List<string>
    {
        "Sell it",
        "Bán nó"
    };

    /// <summary>
    /// Title and content pairs for shop dialogs on the hero screen. Each title field goes with the
    /// content field of the same name part.
    /// </summary>
    public static List<string> heroTitleNotEnoughText = new List<string>
    {
        "Not enough monney",
        "Không đủ tiền"
    };

    public static List<string> heroContentNotEnoughText = new List<string>
    {
        "You do not have enough money to buy this merchandise!",
        "Bạn không có đủ tiền để mua hàng hóa này!"
    };

    public static List<string> heroTitleNotEnoughDiamondText = new List<string>
    {
        "Not enough diamond",
        "Không đủ kim cương"
    };

    public static List<string> heroContentNotEnoughDiamondText = new List<string>
    {
        "You do not have enough diamond to buy this merchandise!",
        "Bạn không có đủ kim cương để mua hàng hóa này!"
    };

    public static List<string> heroTitleUndefinedText = new List<string>
    {
        "Item undefined",
        "Hàng không xác định"
    };

    public static List<string> heroContentUndefinedText = new List<string>
    {
        "This item can not be used on the device you are using.",
        "Mặt hàng này không thể sử dụng trên thiết bị mà bạn đang sử dụng."
    };

    public static List<string> heroTitleNotEnoughSpaceText = new List<string>
    {
        "Not enough storage space",
        "Không đủ chỗ chứa"
    };

    public static List<string> heroContentNotEnoughSpaceText = new List<string>
    {
        "Your warehouse was overloaded, please clean up unnecessary items.",
        "Kho hàng của bạn đã quá tải, vui lòng dọn dẹp các mặt hàng không cần thiết."
    };

    public static List<string> heroTitleSellGoodsText = new List<string>
    {
        "Sell goods",
        "Bán hàng hóa"
    };

    public static List<string> heroContentSellGoodsText = new List<string>
    {
        "You do not want to sell this product?",
        "Bạn có muốn bán mặt hàng này không?"
    };

    public static List<string> heroTitleBuyGoodsText = new List<string>
    {
        "Buy goods",
        "Mua hàng hóa"
    };

    public static List<string> heroContentBuyGoodsText = new List<string>
    {
        "You do not want to buy this product? After purchase, this item will be transferred to your depot.",
        "Bạn có muốn mua mặt hàng này không? Sau khi mua, mặt hàng này sẽ được chuyển vào kho chứa của bạn."
    };

    public static List<string> heroTitleNameText = new List<string>
    {
        "NAME:",
        "TÊN:"
    };

    public static List<string> heroTitleTypeText = new List<string>
    {
        "TYPE:",
        "THỂ LOẠI:"
    };

    public static List<string> heroTitleCostText = new List<string>
    {
        "COST:",
        "GIÁ:"
    };

    public static List<string> heroTitleDiamondText = new List<string>
    {
        "DIAMOND:",
        "KIM CƯƠNG:"
    };

    public static List<string> heroTitleHandText = new List<string>
    {
        "HAND:",
        "TAY CẦM:"
    };

    public static List<string> heroTitleDescribeText = new List<string>
    {
        "DESCRIBE:",
        "MÔ TẢ:"
    };

    /// <summary>
    /// Seven category names for equipment and skill slots. They are separate fields, not one list
    /// indexed by category, so a new category needs a new field.
    /// </summary>
    public static List<string> heroNameWeaponText = new List<string>
    {
        "Weapon",
        "Vũ khí"
    };

    public static List<string> heroNameShieldText = new List<string>
    {
        "Shield",
        "Khiêng"
    };

    public static List<string> heroNameHeadText = new List<string>
    {
        "Head",
        "Đầu tóc"
    };

    public static List<string> heroNameWingText = new List<string>
    {
        "Wing",
        "Cánh"
    };

    public static List<string> heroNameBodyText = new List<string>
    {
        "Body",
        "Thân hình"
    };

    public static List<string> heroNameHorseText = new List<string>
    {
        "Horse",
        "Ngựa"
    };

    public static List<string> heroNameSkillText = new List<string>
    {
        "Skill",
        "Kỹ năng"
    };


    /// <summary>
    /// Stat labels come in Point and Percent pairs. Each ends with a colon so that a number can
    /// follow, for example "Health point: 120" next to "Health percent: 5".
    /// </summary>
    public static List<string> heroHealthPointText = new List<string>
    {
        "Health point:",
        "Điểm sinh lực:"
    };


    public static List<string> heroHealthPercentText = new List<string>
    {
        "Health percent:",
        "Phần trăm sinh lực:"
    };

    public static List<string> heroManaPointText = new List<string>
    {
        "Mana point:",
        "Điểm nội lực:"
    };

    public static List<string> heroManaPercentText = new List<string>
    {
        "Mana percent:",
        "Phần trăm nội lực:"
    };

    public static List<string> heroDamePointText = new List<string>
    {
        "Damage point:",
        "Chỉ số công:"
    };

    public static List<string> heroDamePercentText = new List<string>
    {
        "Damage percent:",
        "Phần trăm công:"
    };
    
    public static List<string> heroArmorPointText = new List<string>
    {
        "Armor point:",
        "Chỉ số thủ:"
    };

    public static List<string> heroArmorPercentText = new List<string>
    {
        "Armor percent:",
        "Phần trăm thủ:"
    };

    public static List<string> heroRunSpeedPointText = new List<string>
    {
        "Run speed point:",
        "Chỉ số tốc độ chạy:"
    };

    public static List<string> heroRunSpeedPercentText = new List<string>
    {
        "Run speed percent:",
        "Phần trăm tốc độ chạy:"
    };

    public static List<string> heroAttackSpeedPointText = new List<string>
    {
        "Attack speed point:",
        "Chỉ số tốc độ đánh:"
    };

    public static List<string> heroAttackSpeedPercentText = new List<string>
    {
        "Attack speed percent:",
        "Phần trăm tốc độ đánh:"
    };

    public static List<string> heroMissPercentText = new List<string>
    {
        "Miss percent:",
        "Phần trăm né tránh:"
    };

    public static List<string> heroRegenHealthPointText = new List<string>
    {
        "Regen health point:",
        "Chỉ số hồi phục sinh lực:"
    };

    public static List<string> heroRegenHealthPercentText = new List<string>
    {
        "Regen health percent:",
        "Phần trăm hồi phục sinh lực:"
    };

    public static List<string> heroRegenManaPointText = new List<string>
    {
        "Regen mana point:",
        "Chỉ số hồi phục nội lực:"
    };

    public static List<string> heroRegenManaPercentText = new List<string>
    {
        "Regen mana percent:",
        "Phần trăm hồi phục nội lực:"
    };

    /// <summary>
    /// Per-hit variants of the regeneration labels. They follow the same Point and Percent pattern
    /// as the flat regeneration labels above.
    /// </summary>
    public static List<string> heroRegenHealthHitPointText = new List<string>
    {
        "Regen health point per hit:",
        "Chỉ số hồi phục sinh lực khi đánh:"
    };

    public static List<string> heroRegenHealthHitPercentText = new List<string>
    {
        "Regen health percent per hit:",
        "Phần trăm hồi phục sinh lực khi đánh:"
    };

    public static List<string> heroRegenManaHitPointText = new List<string>
    {
        "Regen mana point per hit:",
        "Chỉ số hồi phục nội lực khi đánh:"
    };

    public static List<string> heroRegenManaHitPercentText = new List<string>
    {
        "Regen mana percent per hit:",
        "Phần trăm hồi phục nội lực khi đánh:"
    };

    /// <summary>
    /// Labels for the multiplied-damage stat, stored as a point label and a percent-per-hit label.
    /// </summary>
    public static List<string> heroXDamePointText = new List<string>
    {
        "X damge point:",
        "Chỉ số công bội:"
    };

    public static List<string> heroXDamePercentShowText = new List<string>
    {
        "X damge percent per hit:",
        "Phần trăm công bội khi đánh:"
    };

    public static List<string> heroSlowAttackPointText = new List<string>
    {
        "Slow attack point per hit:",
        "Chỉ số làm đánh chậm khi đánh:"
    };

    public static List<string> heroSlowAttackPercentText = new List<string>
    {
        "Slow attack percent per hit:",
        "Phần trăm làm đánh chậm khi đánh:"
    };

    public static List<string> heroSlowRunPointText = new List<string>
    {
        "Slow run point per hit:",
        "Chỉ số làm chạy chậm khi đánh:"
    };

    public static List<string> heroSlowRunPercentText = new List<string>
    {
        "Slow run percent per hit:",
        "Phần trăm làm chạy chậm khi đánh:"
    };

    /// <summary>
    /// Starts in lowercase and ends with a colon, so it is appended after one of the slow labels
    /// above. An example is "Slow run point per hit: 20, time active: 3".
    /// </summary>
    public static List<string> heroSlowTimeActiveText = new List<string>
    {
        "time active:",
        "thời gian tác dụng:"
    };

    public static List<string> heroRangeAttackText = new List<string>
    {
        "Range attack:",
        "Phạm vi tấn công:"
    };

    /// <summary>
    /// Unlike the stat labels, this entry and heroAutoPursuitText are full sentences ending in a
    /// full stop. They are shown as flags and take no value.
    /// </summary>
    public static List<string> heroPenetrateTreeText = new List<string>
    {
        "Attack through the trees.",
        "Tấn công xuyên cây cối."
    };

    public static List<string> heroEquipWeapon = new List<string>
    {
        "Equip:",
        "Trang bị:"
    };

    public static List<string> heroAutoPursuitText = new List<string>
    {
        "Smart weapons.",
        "Vũ khí thông minh."
    };

    public static List<string> heroNoNameInfor = new List<string>
    {
        "No Name",
        "Vô Danh"
    };

    /// <summary>
    /// Connector word for value ranges, placed between two numbers, as in "10 to 20".
    /// </summary>
    public static List<string> heroFromToInfor = new List<string>
    {
        "to",
        "đến"
    };

    /// <summary>
    /// Unit fragment placed after a value, as in "5 per second".
    /// </summary>
    public static List<string> heroPerSecond = new List<string>
    {
        "per second",
        "mỗi giây"
    };

    public static List<string> heroNameHide = new List<string>
    {
        "Undefined",
        "Không xác định"
    };

    /// <summary>
    /// Paired with heroToLevelText to describe a level span. Joined with numbers, it reads "From
    /// level 1 to level 5".
    /// </summary>
    public static List<string> heroFromLevelText = new List<string>
    {
        "From level",
        "Từ cấp"
    };

    public static List<string> heroToLevelText = new List<string>
    {
        "to level",
        "tới cấp"
    };

    public static List<string> heroCurrentLevelText = new List<string>
    {
        "Current level",
        "Cấp hiện tại"
    };

    /// <summary>
    /// The nouns from here to heroManaText are lowercase so they can sit inside a sentence after a
    /// number, as in "200 damage".
    /// </summary>
    public static List<string> heroDamageText = new List<string>
    {
        "damage",
        "sát thương"
    };

    public static List<string> heroHealthText = new List<string>
    {
        "health",
        "sinh lực"
    };

    public static List<string> heroStunText = new List<string>
    {
        "stun",
        "làm choáng"
    };

    public static List<string> heroArmorText = new List<string>
    {
        "armor",
        "giáp"
    };

    public static List<string> heroSpeedRunText = new List<string>
    {
        "run speed",
        "tốc chạy"
    };

    public static List<string> heroSpeedAttackText = new List<string>
    {
        "attack speed",
        "tốc đánh"
    };

    public static List<string> heroRealText = new List<string>
    {
        "Real",
        "Thực tế"
    };

    public static List<string> heroManaText = new List<string>
    {
        "mana",
        "nội lực"
    };

    /// <summary>
    /// Capitalized form for the start of a line. heroRangeLowText holds the lowercase form for use
    /// mid-sentence, and heroCooldownText with heroCooldownLowText follow the same pattern.
    /// </summary>
    public static List<string> heroRangeText = new List<string>
    {
        "Range",
        "Tầm ngắm"
    };

    public static List<string> heroRangeLowText = new List<string>
    {
        "range",
        "tầm ngắm"
    };

    public static List<string> heroTimeText = new List<string>
    {
        "time",
        "thời gian"
    };

    public static List<string> heroCooldownText = new List<string>
    {
        "Cooldown",
        "Hồi phục"
    };

    public static List<string> heroCooldownLowText = new List<string>
    {
        "cooldown",
        "hồi phục"
    };

    /// <summary>
    /// Unit placed after a duration, as in "Cooldown 10 seconds".
    /// </summary>
    public static List<string> heroSecondsText = new List<string>
    {
        "seconds",
        "giây"
    };
    
    public static List<string> heroSlowAllText = new List<string>
    {
        "Slow run and attack",
        "Làm chậm tốc độ đánh và chạy"
    };

    public static List<string> heroRadiusAffectedText = new List<string>
    {
        "Radius affected",
        "Bán kính tác động"
    };

    public static List<string> heroEffectiveTimeText = new List<string>
    {
        "Effective time",
        "Thời gian hiệu lực"
    };

    /// <summary>
    /// Title and content of the return-to-menu dialog. These follow the same title and content
    /// split as the menu dialogs at the top of the class.
    /// </summary>
    public static List<string> gameTitleBackMenu = new List<string>
    {
        "BACK TO MENU",
        "VỀ THỰC ĐƠN"
    };

    public static List<string> gameContentBackMenu = new List<string>
    {
        "Are you sure you want to return to the menu page?",
        "Bạn có chắc muốn quay trở lại trang thực đơn?"
    };

    /// <summary>
    /// Labels for the end-of-match statistics. Each is followed by its counted value.
    /// </summary>
    public static List<string> gameTotalTimeGame = new List<string>
    {
        "Time played",
        "Thời gian chơi"
    };

    public static List<string> gameKillCreep = new List<string>
    {
        "Kill creep",
        "Giết quái"   
    };

    public static List<string> gameKillHero = new List<string>
    {
        "Kill hero",
        "Giết hero"  
    };

    public static List<string> gameTotalDie = new List<string>
    {
        "Total die",
        "Bị giết"   
    };

    public static List<string> gamePauseMes = new List<string>
    {
        "PRESS BACK TO RESUME!",
        "ẤN QUAY LẠI ĐỂ TIẾP TỤC!"
    };

    /// <summary>
    /// Short popup text shown for an attack that misses. It is kept short because it appears in
    /// play.
    /// </summary>
    public static List<string> gameMessageMiss = new List<string>
    {
        "Miss",
        "Trượt"
    };

    public static List<string> gameGold = new List<string>
    {
        "Gold",
        "Vàng"
    };

    /// <summary>
    /// Win and lose banners written in capitals. Only one of the two is chosen per outcome.
    /// </summary>
    public static List<string> gameMessageWin = new List<string>
    {
        "YOU ARE VICTORIOUS",
        "BẠN ĐÃ CHIẾN THẮNG"
    };

    public static List<string> gameMessageLose = new List<string>
    {
        "YOU ARE FAILING",
        "BẠN ĐÃ THẤT BẠI"
    };

    public static List<string> gameExpExprees = new List<string>
    {
        "EXP",
        "KN"
    };

    public static List<string> gameNoteOverGame = new List<string>
    {
        "Touch/BACK to quit!",
        "Chạm/QUAY LẠI để thoát!"
    };

    public static List<string> gameNotEnoughMana = new List<string>
    {
        "Not enough mana!",
        "Không đủ nội lực!"
    };

    public static List<string> gameAreStunned = new List<string>
    {
        "Are stunned!",
        "Đang bị choáng!"
    };

    /// <summary>
    /// Mode-change notices. These and the other mode messages down to gameMessageLockTracking are
    /// kept in capitals.
    /// </summary>
    public static List<string> gameMessageAutoAttack = new List<string>
    {
        "AUTO ATTACK",
        "TỰ ĐỘNG TẤN CÔNG"
    };

    public static List<string> gameMessageLockAuto = new List<string>
    {
        "LOCK AUTO",
        "KHÓA TỰ ĐỘNG"
    };

    public static List<string> gameMessageAFKMode = new List<string>
    {
        "AFK MODE",
        "CHẾ ĐỘ TỰ ĐỘNG"
    };

    public static List<string> gameMessageAttackMode = new List<string>
    {
        "ATTACK MODE",
        "CHẾ ĐỘ TẤN CÔNG"
    };

    public static List<string> gameMessageInformationMode = new List<string>
    {
        "INFORMATION MODE",
        "CHẾ ĐỘ THÔNG TIN"
    };

    public static List<string> gameMessageTrackingMode = new List<string>
    {
        "TRACKING MODE",
        "CHẾ ĐỘ THEO DÕI"
    };

    public static List<string> gameMessageLockTracking = new List<string>
    {
        "LOCK TRACKING",
        "KHÓA THEO DÕI"
    }; 

    public static List<string> gameMessageLoadingPlayer = new List<string>
    {
        "Are waiting for the other players",
        "Đang chờ đợi những người chơi khác"
    };

    /// <summary>
    /// Two fragments joined with a victim name and a killer name into a kill notice. Neither
    /// carries spacing, and their placement around the names is set by the joining code.
    /// </summary>
    public static List<string> gameMessageHasBeen = new List<string>
    {
        "has been",
        "đã bị"
    };

    public static List<string> gameMessageKill = new List<string>
    {
        "kill",
        "giết"
    };

    /// <summary>
    /// Victim names used in kill notices when the victim is not a hero. gameNameKillTower and
    /// gameNameKillRoshan cover the other two kinds.
    /// </summary>
    public static List<string> gameNameKillCreep = new List<string>
    {
        "soldier",
        "quân lính"
    };

    public static List<string> gameNameKillTower = new List<string>
    {
        "tower",
        "tháp canh"
    };

    public static List<string> gameNameKillRoshan = new List<string>
    {
        "Dragon Ball",
        "Ngọc Rổng"
    };

    /// <summary>
    /// The outer index is the language, and each inner list holds four frames with zero to three
    /// trailing dots. Stepping a counter and reading frame counter % 4 gives "Loading", "Loading.",
    /// "Loading..", "Loading..." and then repeats. Both inner lists hold four frames, so the same
    /// modulus works in either language.
    /// </summary>
    public static List<List<string>> otherListLoading = new List<List<string>>
    {
        new List<string>
        {
            "Loading", "Loading.", "Loading..", "Loading..."
        },
        new List<string>
        {
            "Đang tải", "Đang tải.", "Đang tải..", "Đang tải..."
        }
    };

    public static List<string> otherUnknownName = new List<string>
    {
        "Unknown",
        "Không biết"
    };

    public static List<string> otherNothingStatus = new List<string>
    {
        "Nothing",
        "Không có"
    };
    
    /// <summary>
    /// Opening of a sharing message that puts an experience amount between this fragment and one of
    /// the two endings that follow.
    /// </summary>
    public static List<string> otherIGainedStart = new List<string>
    {
        "I gained",
        "Toi dat duoc"
    };

    /// <summary>
    /// First of two alternative endings for the same opening. Both continue after the experience
    /// number, so either can be chosen without changing the start.
    /// </summary>
    public static List<string> otherIGainedEnd01 = new List<string>
    {
        "experience points in the game Funny Mercenary",
        "diem kinh nghiem trong tro choi Linh Danh Thue Hai Huoc"
    };

    public static List<string> otherIGainedEnd02 = new List<string>
    {
        "experience points, how about you?",
        "diem kinh nghiem. Ban co muon thu suc?"
    };

    public static List<string> otherDetailsGame = new List<string>
    {
        "This is a similar series of DotA, League of Legends on mobile.",
        "Day la dang tro choi co loi choi nhu DotA, Lien Minh Huyen Thoai tren thiet bi di dong."
    };

    public static List<string> otherTotalDiamonds = new List<string>
    {
        "TOTAL DIAMONDS:",
        "TỔNG KIM CƯƠNG:"
    };

    /// <summary>
    /// Three recharge-card failures, one each for invalid input, no network and a rejected card.
    /// The success message is built from the two fragments below.
    /// </summary>
    public static List<string> otherErrorCardInput = new List<string>
    {
        "Recharge card information is not valid, please check and try again.",
        "Thông tin của thẻ nạp không hợp lệ, vui lòng kiểm tra và thử lại."
    };

    public static List<string> otherErrorCardInternet = new List<string>
    {
        "This process requires a network connection, please check your internet connection.",
        "Quá trình này yêu cầu phải có kết nối mạng, vui lòng kiểm tra lại đường truyền."
    };

    public static List<string> otherErrorCardOther = new List<string>
    {
        "You have entered the wrong card number or serial number, or card number and serial number was no longer valid, please check and try again.",
        "Bạn đã nhập sai số thẻ hoặc số serial, hoặc số thẻ và số serial đã không còn giá trị sử dụng, vui lòng kiểm tra và thử lại."
    };

    /// <summary>
    /// Success message fragment followed by the diamond amount and then otherDoneCardEnd. As with
    /// the other split messages, the joining code adds the spaces. With 100 diamonds it reads
    /// "Congratulations, you have been adding 100 diamonds in the account. ...".
    /// </summary>
    public static List<string> otherDoneCardBegin = new List<string>
    {
        "Congratulations, you have been adding",
        "Xin chúc mừng, bạn đã được thêm"
    };

    public static List<string> otherDoneCardEnd = new List<string>
    {
        "diamonds in the account. You can check and use it to buy special items. Thank you.",
        "kim cương trong tài khoản. Bạn có thể kiểm tra lại và sử dụng nó để mua các mặt hàng đặc biệt. Xin cảm ơn."
    };
}
