/*
 * Drives the gamepad ability-list window. Each frame, Update handles closing the window, buying a
 * locked ability and clicks on the ability buttons. A click either highlights a locked entry or
 * equips the ability into a panel slot. Equipping spends a point through
 * menuMapLink.DecreaseAbil2, writes the slot type and count into AWE_trueGlobal, refreshes
 * abilpanelLink and launches a spare icon from the Stack pool, which Update's last loop moves
 * toward the slot's panel button. RefreshAbilsTexturesAndLabels repaints the buttons from the
 * shared global state after a purchase or a pick, and static fields carry selection and close
 * requests between frames.
 */
using UnityEngine;
using System.Collections;

public class AbilsWindow2 : MonoBehaviour {

    public AWE_window NoAbils;
    public AWE_window NoFreeSlots;    
    /// <summary>
    /// A pick changes a slot only after DecreaseAbil2 on this object returns true.
    /// </summary>
    public A_menu_map menuMapLink; //для убавления макс. кол-ва одеваемых способностей
    public AbilsPanel2 abilpanelLink; //в первую очередь в UpdateAbilsTexturesAndCount()
   //--------------------------------    
    public AWE_gui[] StackGUI = new AWE_gui[12];
    /// <summary>
    /// How many picks the target slot held when the icon launched. Each one raises the icon's
    /// vertical target by 0.003 in the animation loop.
    /// </summary>
    public int[] StackPidjom = new int[12];
    //--------------------------------
    public AWE_window AbilListWindow;
    public Texture AbilList_MacDemo;
    //---------------------------    
    public Texture UnlockButton;
    public Texture PickButton;
    public Texture PickedButton;
    //---------------------------        
    public AWE_guiProc_button[] AbilsListButtons;
    public AWE_guiProcText[] AbilsCostOrCount;
    /// <summary>
    /// Index of the button pressed this frame, or -1. It is reset before the click scan in every
    /// Update.
    /// </summary>
    public static int ClickOnAbilIndex = -1;
    /// <summary>
    /// Locked, unequipped ability currently highlighted by SelectedAbil, or -1.
    /// </summary>
    public static int LockedSelected = -1;
    //---------------------------    
    public AWE_guiProc_image[] Stack;
    public AWE_guiProc_button[] StackTarget;
    public AWE_guiProc_image SelectedAbil;    
    /// <summary>
    /// Static close request, so it can be raised without a reference to this component. The next
    /// Update honours it exactly like pressing Close and then clears it.
    /// </summary>
    public static bool ReqwestClose = false;
    //--------------------------
    public AWE_guiProc_button Close;
    public AWE_guiProc_button CloseNoFrPlace;
    public AWE_guiProc_button _UNLOCK;
    public AWE_guiProcText _UnlockLabel;
    public AWE_guiProcText HintAbilName;
    public AWE_guiProcText HintAbilDesc;
    public AudioClip BuySound;
    /// <summary>
    /// Ability offered for purchase in freemium mode, or -1. While it is set, Update re-checks
    /// affordability and watches _UNLOCK every frame.
    /// </summary>
    public static int SelectToUnlock = -1;
    //-------------------------
    public static bool submitButton = false;
    //---------------------
    public void RefreshAbilsTexturesAndLabels(){//при покупке новых      
        // Sorts each ability into one of three states. If it is equipped in any of the seven
        // selected slots, the button shows its count and PickedButton. If it is opened but not
        // equipped, it shows its count and PickButton. If it is locked, the label is blanked and
        // the button shows UnlockButton with BuySound. The count is the per-pick amount raised by
        // 10% per level of GradesCur[1]: a base of 10 at grade 3 gives 10 + 10 × 0.1 × 3 = 13.
        for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++){
            if (i < AWE_trueGlobal.AbilsCount){
                if (AWE_trueGlobal.SelectedAbilsType27[0] == i || AWE_trueGlobal.SelectedAbilsType27[1] == i || AWE_trueGlobal.SelectedAbilsType27[2] == i || AWE_trueGlobal.SelectedAbilsType27[3] == i || AWE_trueGlobal.SelectedAbilsType27[4] == i || AWE_trueGlobal.SelectedAbilsType27[5] == i || AWE_trueGlobal.SelectedAbilsType27[6] == i){
                    float defCount1 = AWE_trueGlobal.abilsCountPick[i];
                    defCount1 += defCount1 * 0.1f * AWE_trueGlobal.GradesCur[1]; 
                    AbilsCostOrCount[i].TextLANG[AWE.LANG] = Mathf.RoundToInt(defCount1).ToString();
                    AbilsCostOrCount[i].Refreh_Text_Lang();
                    AbilsListButtons[i].GetComponent<GUITexture>().texture = PickedButton;
                    AbilsListButtons[i].ClickSound = null;
                    // continue skips the opened/locked branch, so an equipped ability keeps
                    // PickedButton.
                    continue;
                }
            }
            
            if (AWE_trueGlobal.ProfileOpenedAbilities[i]){//у Активных способностей
                float defCount1 = AWE_trueGlobal.abilsCountPick[i];
                defCount1 += defCount1 * 0.1f * AWE_trueGlobal.GradesCur[1]; 
                AbilsCostOrCount[i].TextLANG[AWE.LANG] = Mathf.RoundToInt(defCount1).ToString();
                AbilsCostOrCount[i].Refreh_Text_Lang();
                AbilsListButtons[i].GetComponent<GUITexture>().texture = PickButton;
                
                AbilsListButtons[i].ClickSound = null;
            }else{//у Заблокированных
                AbilsCostOrCount[i].TextLANG[AWE.LANG] = " ";
                AbilsCostOrCount[i].Refreh_Text_Lang();
                AbilsListButtons[i].GetComponent<GUITexture>().texture = UnlockButton;
                // Only locked buttons play the purchase sound; the other two states set ClickSound
                // to null.
                AbilsListButtons[i].ClickSound = BuySound;
                
            }            
        }
    }
    //---------------------
    private void Awake(){
        // Stack must have at least as many entries as StackGUI (12), or this indexing throws.
        for (int i = 0; i < StackGUI.Length; i++){            
            StackGUI[i] = Stack[i].GetComponent<AWE_gui>();
        }
        // Outside gamepad mode only this component is destroyed, not its GameObject.
        if (!AWE_trueGlobal.GamePadMode){
            Destroy(this);
        }
    }
    //---------------------
    private void Update(){
        // Closing clears the selection, the unlock offer and both hints, then hides the list and
        // both message windows. It refreshes the panel so the panel shows any picks made while the
        // window was open.
        if (Close.Action || ReqwestClose){
            ReqwestClose = false;
            SelectedAbil.SetVisible(false);
            LockedSelected = -1;
            
            if (AWE.Freemium) {
                _UNLOCK.SetVisible(false);
                _UnlockLabel.SetVisible(false);
                SelectToUnlock = -1;
            }
            HintAbilDesc.TextLANG[AWE.LANG] = " ";
            HintAbilDesc.Refreh_Text_Lang();
            HintAbilName.TextLANG[AWE.LANG] = " ";
            HintAbilName.Refreh_Text_Lang();
            
            
            AbilListWindow.SetVisible(false);
            abilpanelLink.UpdateAbilsTexturesAndCount();
            NoAbils.SetVisible(false);
            NoFreeSlots.SetVisible(false);
                        
        }
        if (CloseNoFrPlace.Action){
            NoFreeSlots.SetVisible(false);
        }

        if (SelectToUnlock != -1) {
            
            // The sign of the price picks the currency: a positive price is paid in money, a
            // negative one in stars at its absolute value. For example, -30 needs 30 stars, and a
            // price of 0 leaves the button disabled.
            int Price = AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock];
            // Affordability is shown only when real-money buying is off; otherwise _UNLOCK.Enabled
            // is left as it was.
            if (!AWE.CanBuyForReal) {
                bool Enabled = false;
                if (Price > 0 && AWE_trueGlobal.Money >= Price)
                    Enabled = true;
                if (Price < 0 && AWE_trueGlobal.MoneyStars >= Mathf.Abs(Price))
                    Enabled = true;

                _UNLOCK.Enabled = Enabled;
                if (!Enabled)
                    _UNLOCK.GetComponent<AWE_gui>().OriginalColor = Color.grey;
                else
                    _UNLOCK.GetComponent<AWE_gui>().OriginalColor = new Color32(254, 111, 0, 128);
            }
            
            
            //Попытка купить новое
            if (_UNLOCK.Action){
                // DecreaseModeny receives the signed price and reports success. On failure nothing
                // changes, so the offer stays open.
                if (A_menu_map.Singletone.DecreaseModeny(Price)){
                    
                    AWE_trueGlobal.ProfileOpenedAbilities[SelectToUnlock] = true;
                    HeroCraft.SDK.ForwardClasses.Analytics.Track("Unlock_abil", "Type=" + SelectToUnlock);
                    _UNLOCK.SetVisible(false);
                    _UnlockLabel.SetVisible(false);
                    
                    //Сохраняю купленную абилку в памяти
                    for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++){
                        // Writes the flag of every ability, not just the new one, as Abil0, Abil1
                        // and so on, with 1 for opened and 0 for locked.
                        if (AWE_trueGlobal.ProfileOpenedAbilities[i]){
                            AWE.SAVE_int("Abil" + i.ToString(), 1);
                        }else{
                            AWE.SAVE_int("Abil" + i.ToString(), 0);
                        }
                    }
                    
                    // Names are stored per language in blocks of AbilsCount + 1 rows, with column
                    // 0 holding the name and column 1 the description. With 24 abilities and LANG
                    // 1, ability 5 is row 5 + 1 × 25 = 30.
                    HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[SelectToUnlock + AWE.LANG*(AWE_trueGlobal.AbilsCount + 1)][1];
                    HintAbilDesc.Refreh_Text_Lang();
                    // Clearing SelectToUnlock stops the affordability check from the next frame,
                    // and the refresh repaints this button as PickButton.
                    SelectToUnlock = -1;
                    RefreshAbilsTexturesAndLabels();
                }
            }
            
            
        }
        
        //------Запускаю анимации картинок абилки при клике------
        ClickOnAbilIndex = -1;
                
        // There is no break, so if several buttons report Action in one frame the highest index
        // wins.
        for (int i = 0; i < AWE_trueGlobal.AbilsCount; i++){//чекаем все 24 кнопки меню.
            if (AbilsListButtons[i].Action){
                  ClickOnAbilIndex = i;
            }
        }
        //------Запускаю анимации картинок абилки при клике/КОНЕЦ------       
        if (ClickOnAbilIndex != -1){ 
          bool AbilRound = false;
          // A click on a locked ability that sits in none of the seven slots only moves the
          // SelectedAbil marker onto it; every other click is an attempt to equip.
          if (AWE_trueGlobal.SelectedAbilsType27[0] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[1] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[2] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[3] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[4] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[5] != ClickOnAbilIndex && AWE_trueGlobal.SelectedAbilsType27[6] != ClickOnAbilIndex && !AWE_trueGlobal.ProfileOpenedAbilities[ClickOnAbilIndex] && !AbilRound){
               LockedSelected = ClickOnAbilIndex;
               SelectedAbil.alignHorizontal = AbilsListButtons[LockedSelected].alignHorizontal;
               SelectedAbil.YPercentOffset = AbilsListButtons[LockedSelected].YPercentOffset;
               SelectedAbil.alignVertical = AbilsListButtons[LockedSelected].alignVertical;
               SelectedAbil.SetVisible(true);                              
          }else{//Установка самой абилки в Инвентарь
                // The marker follows the clicked button in both branches.
                SelectedAbil.alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal;
                SelectedAbil.YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset;
                SelectedAbil.alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
                SelectedAbil.SetVisible(true);                
                LockedSelected = -1;                
                bool Success = false;
                
                
                //первая проверка, пытаюсь заполнить ячейку не освобождая слоты. Или заменяю точно такую-же (кол-во увеличиится, как и количество диаметров).
                int Slot = -1;
                // Only the first five slots are searched for the same ability. A match adds to
                // that slot instead of taking a new one.
                for (int i = 0; i < 5; i++) {
                    if (AWE_trueGlobal.SelectedAbilsType27[i] == ClickOnAbilIndex) Slot = i;
                }

                if (Slot != -1) {
                    if (menuMapLink.DecreaseAbil2()) {
                        Success = true;
                        float defCount1 = AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex];
                        defCount1 += defCount1 * 0.1f * AWE_trueGlobal.GradesCur[1];
                        // Adds one pick's worth to the slot: a per-pick amount of 13 on a slot
                        // holding 13 makes 26.
                        AWE_trueGlobal.SelectedAbilsCount27[Slot] += Mathf.RoundToInt(defCount1);
                        abilpanelLink.UpdateAbilsTexturesAndCount();
                        // Launches the first hidden icon in the pool. If all 12 icons are visible,
                        // no icon flies, but the pick still counts.
                        for (int i = 0; i < 12; i++) {
                            if (!StackGUI[i].Visible) {
                                // Integer division gives the number of picks the slot now holds:
                                // 26 / 13 = 2.
                                StackPidjom[i] = AWE_trueGlobal.SelectedAbilsCount27[Slot] / Mathf.RoundToInt(defCount1); 
                                Stack[i].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal;
                                // The icon starts at the list button, with alignHorizontal scaled
                                // by 1.025 and YPercentOffset lowered by 0.005, before it drifts
                                // to the panel button.
                                Stack[i].alignHorizontal *= 1.025f;
                                Stack[i].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset;
                                Stack[i].YPercentOffset -= 0.005f;
                                Stack[i].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
                                Stack[i].GetComponent<GUITexture>().texture = abilpanelLink.ABIL[ClickOnAbilIndex];
                                Stack[i].SetVisible(true);                                
                                StackTarget[i] = abilpanelLink.AbilBtn[Slot];
                                break;
                            }
                        }
                    }
                }else {
                    //вторая проверка, заполняю пустует ячейку.
                    for (int i = 0; i < 5; i++) {
                        // A slot is empty when its type equals emptySlotTexture. Its count is set
                        // here, not added to.
                        if (AWE_trueGlobal.SelectedAbilsType27[i] == AWE_trueGlobal.emptySlotTexture) {
                            if (menuMapLink.DecreaseAbil2()) {
                                Success = true;
                                AWE_trueGlobal.SelectedAbilsType27[i] = ClickOnAbilIndex;
                                float defCount1 = AWE_trueGlobal.abilsCountPick[ClickOnAbilIndex];
                                defCount1 += defCount1 * 0.1f * AWE_trueGlobal.GradesCur[1];
                                AWE_trueGlobal.SelectedAbilsCount27[i] = Mathf.RoundToInt(defCount1);
                                abilpanelLink.UpdateAbilsTexturesAndCount();
                                for (int i2 = 0; i2 < 12; i2++) {
                                    if (!StackGUI[i2].Visible) {                                        
                                        StackPidjom[i2] = AWE_trueGlobal.SelectedAbilsCount27[i] / Mathf.RoundToInt(defCount1); 
                                        Stack[i2].alignHorizontal = AbilsListButtons[ClickOnAbilIndex].alignHorizontal;
                                        Stack[i2].alignHorizontal *= 1.025f;
                                        Stack[i2].YPercentOffset = AbilsListButtons[ClickOnAbilIndex].YPercentOffset;
                                        Stack[i2].YPercentOffset -= 0.005f;
                                        Stack[i2].alignVertical = AbilsListButtons[ClickOnAbilIndex].alignVertical;
                                        Stack[i2].GetComponent<GUITexture>().texture = abilpanelLink.ABIL[ClickOnAbilIndex];
                                        Stack[i2].SetVisible(true);                                        
                                        StackTarget[i2] = abilpanelLink.AbilBtn[i];
                                        break;
                                    }
                                }
                                // Stops at the first slot that accepted the pick, so one click
                                // fills at most one slot.
                                break;
                            }
                        }
                    }
                }
                    
                // The no-room message appears only while ability points remain. In local
                // multiplayer, ChangeSecondUI.HintPlayer21 is raised instead of showing the
                // window.
                if (!Success && AWE_trueGlobal.CurrentAbilPoints2 != 0) {
                    if (!AWE_trueGlobal.LocalMP)
                        NoFreeSlots.SetVisible(true);
                    else
                        ChangeSecondUI.HintPlayer21 = true;
                }

                // Repaints so the clicked button shows PickedButton once it is equipped.
                RefreshAbilsTexturesAndLabels();
                
            }
            
            //--------Подсказка по пикнутой абилке
            //отображение имени
            HintAbilName.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[ClickOnAbilIndex + AWE.LANG*(AWE_trueGlobal.AbilsCount + 1)][0];
            HintAbilName.Refreh_Text_Lang();
            //отображение описания
            if (AWE_trueGlobal.ProfileOpenedAbilities[ClickOnAbilIndex] || AbilRound){
                HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[ClickOnAbilIndex + AWE.LANG*(AWE_trueGlobal.AbilsCount + 1)][1];
                HintAbilDesc.Refreh_Text_Lang();
                if (AWE.Freemium){
                    _UNLOCK.SetVisible(false);
                    _UnlockLabel.SetVisible(false);
                    SelectToUnlock = -1;
                }
            }else{
                // A locked ability uses the shared description at row AbilsCount of the language
                // block, the extra row each block carries.
                HintAbilDesc.TextLANG[AWE.LANG] = AWE_trueGlobal.abilsNames[AWE_trueGlobal.AbilsCount + AWE.LANG*(AWE_trueGlobal.AbilsCount + 1)][1];
                //Выяснил что способность находится в турнирном наборе, выставляю описание доступности
                int unlockLevel = -1;
                // Scans 60 tournament rows of five entries each. The unlock level is the first row
                // containing the ability plus one, so a match in row 0 gives level 1.
                for (int i = 0; i < 60; i++){
                    if (AWE_trueGlobal.TournamentAbils[i][0] == ClickOnAbilIndex){unlockLevel = i+1; break;} 
                    if (AWE_trueGlobal.TournamentAbils[i][1] == ClickOnAbilIndex){unlockLevel = i+1; break;}
                    if (AWE_trueGlobal.TournamentAbils[i][2] == ClickOnAbilIndex){unlockLevel = i+1; break;}
                    if (AWE_trueGlobal.TournamentAbils[i][3] == ClickOnAbilIndex){unlockLevel = i+1; break;}
                    if (AWE_trueGlobal.TournamentAbils[i][4] == ClickOnAbilIndex){unlockLevel = i+1; break;}
                }
                // These four indices get level 7 when FreemiumOptions is off, overriding the
                // table.
                if (ClickOnAbilIndex == 16 //BomBN
                    ||  ClickOnAbilIndex == 18 //Explode
                    ||  ClickOnAbilIndex == 19
                    ||  ClickOnAbilIndex == 20){
                    if (!AWE_trueGlobal.FreemiumOptions){unlockLevel = 7;}
                }
                //Замена 99 в описании на требуемый уровень
                if (unlockLevel != -1){                    
                    // Replaces the placeholder "99" with the level, so a match in row 2 turns "99"
                    // into "3". Without a level, the generic text is assigned but not refreshed
                    // here.
                    HintAbilDesc.TextLANG[AWE.LANG] = HintAbilDesc.TextLANG[AWE.LANG].Replace("99", unlockLevel.ToString());                    
                    if (!AWE_trueGlobal.FreemiumOptions){//Кастомная замена описания для AllUnlocked                        
                        // Keeps only the text before the first comma, so the description must
                        // contain a comma.
                        HintAbilDesc.TextLANG[AWE.LANG] = HintAbilDesc.TextLANG[AWE.LANG].Substring(0, HintAbilDesc.TextLANG[AWE.LANG].IndexOf(","));
                    }
                    HintAbilDesc.Refreh_Text_Lang();
                }
                //Выяснил что я во фремиум моде - выставляю плашку покупки
                if (AWE.Freemium) {
                    // With FreemiumOptions on, the ability becomes the purchase target. Its price
                    // is appended directly to the GUIText, followed by "$" when positive or by the
                    // star symbol at its absolute value when negative.
                    if (AWE_trueGlobal.FreemiumOptions) {
                        _UNLOCK.SetVisible(true);
                        _UnlockLabel.SetVisible(true);
                        SelectToUnlock = ClickOnAbilIndex;

                        int Price = AWE_trueGlobal.ProfileAbilsPrices[SelectToUnlock];
                        if (Price > 0)
                            HintAbilDesc.GetComponent<GUIText>().text += Mathf.Abs(Price).ToString() + "$";
                        else
                            HintAbilDesc.GetComponent<GUIText>().text += Mathf.Abs(Price).ToString() + AWE_trueGlobal.Star;
                    }
                }
            }
        }

        //---------------------------------Крошечная анимация в каждом гуи стека способностей
        for (int i = 0; i < StackGUI.Length; i++) {
            // A nonzero alpha stands in for visibility. Each visible icon's three coordinates are
            // passed through AWE.Flow and then AWE.Fade toward its StackTarget button.
            if (StackGUI[i].GetComponent<GUITexture>().color.a != 0) {//Таким образом воссоздаю функционал isActive
                AWE.Flow(ref Stack[i].alignHorizontal, StackTarget[i].alignHorizontal, 1, 2);
                AWE.Fade(ref Stack[i].alignHorizontal, StackTarget[i].alignHorizontal, 0.07f);
                // The vertical target is raised by 0.003 per stacked pick and offset by -0.005, so
                // StackPidjom 2 gives the button's offset + 0.001.
                AWE.Flow(ref Stack[i].YPercentOffset, StackTarget[i].YPercentOffset                         
                    + StackPidjom[i] * 0.003f                         
                - 0.005f, 2, 3);
                AWE.Fade(ref Stack[i].YPercentOffset, StackTarget[i].YPercentOffset
                    + StackPidjom[i] * 0.003f
                    - 0.005f, 0.07f);
                AWE.Flow(ref Stack[i].alignVertical, StackTarget[i].alignVertical, 2, 3);
                AWE.Fade(ref Stack[i].alignVertical, StackTarget[i].alignVertical, 0.07f);
            }
        }
        
    }
}
