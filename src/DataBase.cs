/*
 * Loads the game's configuration tables once, when the component starts up. For each table it
 * loads a text asset from the Resources folder under TxtObjects and parses its bytes with
 * CsvImporter.Parser into an array of row objects. It then indexes those rows into a dictionary
 * keyed by an id, level, area or name column. The blocks run one after another and none reads
 * another's results, so their order only decides which tables are already filled if a later step
 * throws. Within each dictionary the first row for a key is kept and later duplicates are only
 * logged. A missing asset leaves that table's fields as they were and loading moves on.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Scene component that holds every parsed table. The public arrays and lists are serialized, so
/// Unity shows them in the Inspector and may fill them from the scene. The dictionaries are not
/// serialized; they exist only at runtime and are built during LoginBeforeDeafAsset.
/// </summary>
public class DataBase : MonoBehaviour {
    /// <summary>
    /// Rows of base_staff in file order, replaced by each successful load. The staff dictionary
    /// holds these rows keyed by m_Id, so the array can hold rows that the dictionary dropped as
    /// duplicates.
    /// </summary>
    public BaseStaffTemplate[] _staffExplain;
    public BaseStaffLvTemplate[] _staffLvUp;
    public BaseTypeexpandTemplate[] _typeexpand;
    /// <summary>
    /// Holds the base_typeemphasis rows in file order, one per distinct m_Id, because rows are
    /// added only in the non-duplicate branch. Its contents match the typeemphasis dictionary after
    /// one load into empty collections.
    /// </summary>
    public List<BaseTypeemphasisTemplate> typeemphasisList;
    /// <summary>
    /// Filled the same way as typeemphasisList: one row per distinct m_Id of base_comment, in file
    /// order, matching the comments dictionary after a first load.
    /// </summary>
    public List<BaseCommentTemplate> commentsList;
    /// <summary>
    /// _cues and _judges are private, so other classes can reach these rows only through the cues
    /// and judges dictionaries.
    /// </summary>
    BaseCueTemplate[] _cues;
    BaseJudgeTemplate[] _judges;
    public BaseChanelTemplate[] _channel;
    public BasePopularizeTemplate[] _popularize;
    public BaseEngineTemplate[] _engine;
    public BaseLvUpTemplate[] _lvup;
    public BaseIncidentTemplate[] _incident;
    public BaseNameTemplate[] _name;
    public BaseTaskTemplate[] _task;
    public BaseActTaskTemplate[] _actTask;
    public BaseSkillTemplate[] _skill;
    public BaseAchieveTemplate[] _achieve;
    public BaseRankTemplate[] _rank;
    public BaseTalkTemplate[] _talk;
    public BaseStoryTemplate[] _story;
    public BaseActrewardTemplate[] _actreward;
    public BaseTeachTemplate[] _teach;
    public BaseAlternativeTemplate[] _alternative;
    public BaseAwardTemplate[] _award;
    public BaseButtonTemplate[] _button;
    public BaseOutSourcingTemplate[] _outsourcing;
    public BaseAssetBundleTemplate[] _assetBundle;
    public BaseInvitationTemplate[] _invitation;
    /// <summary>
    /// Unlike the two lists above, this one is cleared on every load and receives every parsed row,
    /// duplicates included. For mail ids 1, 2, 2 it ends with three rows while the mail dictionary
    /// holds two.
    /// </summary>
    public List<BaseMailTemplate> mailList;
    /// <summary>
    /// The base_share rows are kept only in this array; no dictionary is built for them.
    /// </summary>
    public BaseShareTemplate[] _share;
    public BasePvpSkillTemplate[] _pvpskill;
    public BasewelfareTemplate[] _welfare;
    public BasePvpAwardTemplate[] _pvpAward;
    public BasePlaceTemplate[] _place;
    public BaseTypemodelTemplate[] _typemodel;
    public BaseDailyrankTemplate[] _dailyrank;
    public BaseItemTemplate[] _Item;
    public BaseSuitTemplate[] _Suit;
    public BaseCopyCityTemplate[] _copycity;
    public BaseStageTemplate[] _stage;
    public BaseRefineTemplate[] _refine;
    public BaseRewardTemplate[] _reward;
    public BaseLimitTemplate[] _limit;
    public BaseMarkTemplate[] _mark;
    public BaseVipTemplate[] _vip;

    /// <summary>
    /// Each name string is a resource path under Resources/TxtObjects, given without a file
    /// extension as Resources.Load expects. The dictionary declared after each name receives that
    /// table's rows.
    /// </summary>
    string staffName = "base_staff";
    public Dictionary<int, BaseStaffTemplate> staff = new Dictionary<int, BaseStaffTemplate>();
    string staffLvName = "base_stafflvup";
    public Dictionary<int, BaseStaffLvTemplate> staffLvUp = new Dictionary<int, BaseStaffLvTemplate>();
    string typeexpandName = "base_typeexpand";
    public Dictionary<int, BaseTypeexpandTemplate> typeexpand = new Dictionary<int, BaseTypeexpandTemplate>();
    string typeemphasisName = "base_typeemphasis";
    public Dictionary<int, BaseTypeemphasisTemplate> typeemphasis = new Dictionary<int, BaseTypeemphasisTemplate>();
    string commentName = "base_comment";
    public Dictionary<int, BaseCommentTemplate> comments = new Dictionary<int, BaseCommentTemplate>();
    string cueName = "base_cue";
    public Dictionary<int, BaseCueTemplate> cues = new Dictionary<int, BaseCueTemplate>();
    string judgeName = "base_judge";
    /// <summary>
    /// Keyed by each row's m_lv column rather than an id, like popularize and lvup, so a lookup
    /// takes a level number.
    /// </summary>
    public Dictionary<int, BaseJudgeTemplate> judges = new Dictionary<int, BaseJudgeTemplate>();
    string channelName = "base_channel";
    public Dictionary<int, BaseChanelTemplate> channel = new Dictionary<int, BaseChanelTemplate>();
    string popularizeName = "base_popularize";
    public Dictionary<int, BasePopularizeTemplate> popularize = new Dictionary<int, BasePopularizeTemplate>();
    string engineName = "base_engine";
    public Dictionary<int, BaseEngineTemplate> engine = new Dictionary<int, BaseEngineTemplate>();
    string LvUpName = "base_lvup";
    public Dictionary<int, BaseLvUpTemplate> lvup = new Dictionary<int, BaseLvUpTemplate>();
    string incidentName = "base_incident";
    public Dictionary<int, BaseIncidentTemplate> incident = new Dictionary<int, BaseIncidentTemplate>();
    string nameName = "base_name";
    /// <summary>
    /// Inside this class, name refers to this dictionary. It hides the inherited Object.name
    /// property, so the GameObject's name would have to be read through base.name here.
    /// </summary>
    public Dictionary<int, BaseNameTemplate> name = new Dictionary<int, BaseNameTemplate>();
    string taskName = "base_task";
    public Dictionary<int, BaseTaskTemplate> task = new Dictionary<int, BaseTaskTemplate>();
    string actTaskName = "base_acttask";
    public Dictionary<int, BaseActTaskTemplate> actTask = new Dictionary<int, BaseActTaskTemplate>();
    string skillName = "base_skill";
    public Dictionary<int, BaseSkillTemplate> skill = new Dictionary<int, BaseSkillTemplate>();
    string achieveName = "base_achievement";
    public Dictionary<int, BaseAchieveTemplate> achieve = new Dictionary<int, BaseAchieveTemplate>();
    string rankName = "base_rank";
    /// <summary>
    /// Keyed by the lowercase m_id column of the rank rows, not m_Id.
    /// </summary>
    public Dictionary<int, BaseRankTemplate> rank = new Dictionary<int, BaseRankTemplate>();
    string talkName = "base_talk";
    public Dictionary<int, BaseTalkTemplate> talk = new Dictionary<int, BaseTalkTemplate>();
    string storyName = "base_story";
    public Dictionary<int, BaseStoryTemplate> story = new Dictionary<int, BaseStoryTemplate>();
    string actrewardName = "base_actreward";
    public Dictionary<int, BaseActrewardTemplate> actreward = new Dictionary<int, BaseActrewardTemplate>();
    string teachName = "base_teach";
    public Dictionary<int, BaseTeachTemplate> teach = new Dictionary<int, BaseTeachTemplate>();
    string alternativeName = "base_alternative";
    public Dictionary<int, BaseAlternativeTemplate> alternative = new Dictionary<int, BaseAlternativeTemplate>();
    string awardName = "base_awards";
    public Dictionary<int, BaseAwardTemplate> award = new Dictionary<int, BaseAwardTemplate>();
    string buttonName = "base_button";
    public Dictionary<int, BaseButtonTemplate> button = new Dictionary<int, BaseButtonTemplate>();
    string outsourcingName = "base_outsourcing";
    public Dictionary<int, BaseOutSourcingTemplate> outsourcing = new Dictionary<int, BaseOutSourcingTemplate>();
    string assetbundleListName = "assetbundleList";
    /// <summary>
    /// The only table keyed by a string: each asset bundle row is indexed by its m_name column.
    /// </summary>
    public Dictionary<string, BaseAssetBundleTemplate> assetBundle = new Dictionary<string, BaseAssetBundleTemplate>();
    string invitationName = "base_invitation";
    public Dictionary<int, BaseInvitationTemplate> invitation = new Dictionary<int, BaseInvitationTemplate>();
    string mailName = "base_mail";
    public Dictionary<int, BaseMailTemplate> mail = new Dictionary<int, BaseMailTemplate>();
    string shareName = "base_share";
    /// <summary>
    /// The base_explain rows are parsed into a local array only, so functionExplain, keyed by
    /// m_ExplainId, is the sole place they stay after loading.
    /// </summary>
    string explainName = "base_explain";
    public Dictionary<int, BaseFunctionExplainTemplate> functionExplain = new Dictionary<int, BaseFunctionExplainTemplate>();
    string pvpskillName = "base_pvpskill";
    public Dictionary<int, BasePvpSkillTemplate> pvpskill = new Dictionary<int, BasePvpSkillTemplate>();
    string welfareName = "base_onlineawards";
    public Dictionary<int, BasewelfareTemplate> welfare = new Dictionary<int, BasewelfareTemplate>();
    string pvpAwardName = "base_pvpaward";
    public Dictionary<int, BasePvpAwardTemplate> pvpAward = new Dictionary<int, BasePvpAwardTemplate>();
    string placeName = "base_place";
    public Dictionary<int, BasePlaceTemplate> place = new Dictionary<int, BasePlaceTemplate>();
    string typemodelName = "base_typemodel";
    public Dictionary<int, BaseTypemodelTemplate> typemodel = new Dictionary<int, BaseTypemodelTemplate>();
    string DailyrankName = "base_dailyrank";
    public Dictionary<int, BaseDailyrankTemplate> dailyrank = new Dictionary<int, BaseDailyrankTemplate>();
    string ItemName = "base_item";
    public Dictionary<int, BaseItemTemplate> item = new Dictionary<int, BaseItemTemplate>();
    string SuitName = "base_suit";
    public Dictionary<int, BaseSuitTemplate> Suit = new Dictionary<int, BaseSuitTemplate>();
    string CopyCityName = "base_city";
    public Dictionary<int, BaseCopyCityTemplate> copycity = new Dictionary<int, BaseCopyCityTemplate>();
    /// <summary>
    /// Maps each m_area value to the m_Id of the first city row in that area, in file order. Rows
    /// (101, area 1), (102, area 1) and (201, area 2) give area 1 to 101 and area 2 to 201.
    /// </summary>
    public Dictionary<int, int> copycity_Type = new Dictionary<int, int>();
    string StageName = "base_stage";
    /// <summary>
    /// Keyed by m_area, so it holds at most one stage row per area.
    /// </summary>
    public Dictionary<int, BaseStageTemplate> stage = new Dictionary<int, BaseStageTemplate>();
    string refineName = "base_refine";
    public Dictionary<int, BaseRefineTemplate> refine = new Dictionary<int, BaseRefineTemplate>();
    string rewardName = "base_reward";
    public Dictionary<int, BaseRewardTemplate> reward = new Dictionary<int, BaseRewardTemplate>();
    string limitName = "base_limit";
    public Dictionary<int, BaseLimitTemplate> limit = new Dictionary<int, BaseLimitTemplate>();
    string markName = "base_mark";
    public Dictionary<int, BaseMarkTemplate> mark = new Dictionary<int, BaseMarkTemplate>();
    string vipName = "base_vip";
    public Dictionary<int, BaseVipTemplate> vip = new Dictionary<int, BaseVipTemplate>();

    /// <summary>
    /// Unity calls Awake once when this component is loaded, before any Start of objects loaded
    /// with it. Code that reads these tables from Start or later sees them filled, but another
    /// script's Awake may run first and find them empty.
    /// </summary>
    void Awake()
    {
        LoginBeforeDeafAsset();
    }
    /// <summary>
    /// Each block repeats the same steps: load the asset, parse it, store the array, and add each
    /// row whose key is not yet present. No dictionary is cleared first, so on a second call every
    /// row hits the duplicate branch and is logged, while the arrays are replaced by the newly
    /// parsed rows. Nothing here catches exceptions. If Resources.Load or a parser call throws, the
    /// method ends and every table after that point stays unloaded.
    /// </summary>
    public  void LoginBeforeDeafAsset()
    {
        // The table name is logged before the load, so the last name in the console shows which
        // table was being read if a later step throws.
        Debug.Log(staffName);
        // Resources.Load returns null when no TextAsset exists at that path. The check below turns
        // that case into a logged error and lets the remaining tables load.
        TextAsset staffAsset = (TextAsset)Resources.Load("TxtObjects/" + staffName, typeof(TextAsset));
        if (staffAsset != null)
        {
            // The parsed array replaces whatever _staffExplain held before, including values Unity
            // deserialized from the scene.
            _staffExplain = CsvImporter.Parser<BaseStaffTemplate>(staffAsset.bytes);
            foreach (var staffInfo in _staffExplain)
            {
                // Checking ContainsKey before Add avoids the ArgumentException that Dictionary.Add
                // throws on a repeated key. The first row with a given m_Id is kept and each later
                // one is only logged with its id.
                if (!staff.ContainsKey(staffInfo.m_Id))
                {
                    staff.Add(staffInfo.m_Id, staffInfo);
                }
                else
                {
                    Debug.LogError("error:" + staffInfo.m_Id);
                }
            }
        }
        else
        {
            // With no asset, both _staffExplain and staff keep their previous contents, which are
            // empty on a first load.
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(staffLvName);
        TextAsset staffLvAsset = (TextAsset)Resources.Load("TxtObjects/" + staffLvName, typeof(TextAsset));
        if (staffLvAsset != null)
        {
            // The staff level table goes through the same steps, filling _staffLvUp and the
            // staffLvUp dictionary keyed by m_Id.
            _staffLvUp = CsvImporter.Parser<BaseStaffLvTemplate>(staffLvAsset.bytes);
            foreach (var staffLvInfo in _staffLvUp)
            {
                if (!staffLvUp.ContainsKey(staffLvInfo.m_Id))
                {
                    staffLvUp.Add(staffLvInfo.m_Id, staffLvInfo);
                }
                else
                {
                    Debug.LogError("error:" + staffLvInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(typeexpandName);
        TextAsset typeexpandAsset = (TextAsset)Resources.Load("TxtObjects/" + typeexpandName, typeof(TextAsset));
        if (typeexpandAsset != null)
        {
            // The type-expand rows are stored whole in _typeexpand and indexed by m_Id into
            // typeexpand.
            _typeexpand = CsvImporter.Parser<BaseTypeexpandTemplate>(typeexpandAsset.bytes);
            foreach (var typeexpandInfo in _typeexpand)
            {
                if (!typeexpand.ContainsKey(typeexpandInfo.m_Id))
                {
                    typeexpand.Add(typeexpandInfo.m_Id, typeexpandInfo);
                }
                else
                {
                    Debug.LogError("error:" + typeexpandInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("base_typeexpand为空");
        }

        Debug.Log(typeemphasisName);
        TextAsset typeemphasisAsset = (TextAsset)Resources.Load("TxtObjects/" + typeemphasisName, typeof(TextAsset));
        if (typeemphasisAsset != null)
        {
            // The rows go into a local array rather than a field, so typeemphasis and
            // typeemphasisList are the only places they remain.
            BaseTypeemphasisTemplate[] typeemphasisRows = CsvImporter.Parser<BaseTypeemphasisTemplate>(typeemphasisAsset.bytes);
            // The null check covers the case where no serialized list exists yet. An existing list
            // is reused and appended to, not cleared, so any entries it already holds stay in
            // front of the new rows.
            if (typeemphasisList == null)
                typeemphasisList = new List<BaseTypeemphasisTemplate>();
            foreach (var typeemphasisInfo in typeemphasisRows)
            {
                if (!typeemphasis.ContainsKey(typeemphasisInfo.m_Id))
                {
                    // The dictionary and the list are updated together inside the non-duplicate
                    // branch, which keeps repeated ids out of the list as well.
                    typeemphasis.Add(typeemphasisInfo.m_Id, typeemphasisInfo);
                    typeemphasisList.Add(typeemphasisInfo);
                }
                else
                {
                    Debug.LogError("error:" + typeemphasisInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("typeemphasisAsset为空");
        }

        Debug.Log(commentName);
        TextAsset commentAsset = (TextAsset)Resources.Load("TxtObjects/" + commentName, typeof(TextAsset));
        if (commentAsset != null)
        {
            // As with typeemphasis, the comment rows are held only by the comments dictionary and
            // commentsList.
            BaseCommentTemplate[] commentRows = CsvImporter.Parser<BaseCommentTemplate>(commentAsset.bytes);
            // A list that already exists is not cleared here, so on a second call rows are
            // appended only for ids not already indexed. Since the dictionary is not cleared
            // either, that means none are appended.
            if (commentsList == null)
                commentsList = new List<BaseCommentTemplate>();
            foreach (var commentsInfo in commentRows)
            {
                if (!comments.ContainsKey(commentsInfo.m_Id))
                {
                    comments.Add(commentsInfo.m_Id, commentsInfo);
                    commentsList.Add(commentsInfo);
                }
                else
                {
                    Debug.LogError("error:" + commentsInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("commentAsset为空");
        }
        Debug.Log(cueName);
        TextAsset cuesAsset = (TextAsset)Resources.Load("TxtObjects/" + cueName, typeof(TextAsset));
        if (cuesAsset != null)
        {
            // The cue rows are stored in the private _cues array and indexed by m_Id.
            _cues = CsvImporter.Parser<BaseCueTemplate>(cuesAsset.bytes);
            foreach (var cuesInfo in _cues)
            {
                if (!cues.ContainsKey(cuesInfo.m_Id))
                {
                    cues.Add(cuesInfo.m_Id, cuesInfo);
                }
                else
                {
                    Debug.LogError("error:" + cuesInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("cuesAsset为空");
        }
        Debug.Log(judgeName);
        TextAsset judgesAsset = (TextAsset)Resources.Load("TxtObjects/" + judgeName, typeof(TextAsset));
        if (judgesAsset != null)
        {
            _judges = CsvImporter.Parser<BaseJudgeTemplate>(judgesAsset.bytes);
            foreach (var judgeInfo in _judges)
            {
                // The judge rows are indexed by level. Levels 1, 2, 2 give two entries, and the
                // second row of level 2 is logged as error:2.
                if (!judges.ContainsKey(judgeInfo.m_lv))
                {
                    judges.Add(judgeInfo.m_lv, judgeInfo);
                }
                else
                {
                    Debug.LogError("error:" + judgeInfo.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("cuesAsset为空");
        }
        Debug.Log(channelName);
        TextAsset channelAsset = (TextAsset)Resources.Load("TxtObjects/" + channelName, typeof(TextAsset));
        if (channelAsset != null)
        {
            _channel = CsvImporter.Parser<BaseChanelTemplate>(channelAsset.bytes);
            foreach (var channelInfo in _channel)
            {
                // The channel rows are indexed by m_Id into channel; the array keeps every parsed
                // row.
                if (!channel.ContainsKey(channelInfo.m_Id))
                {
                    channel.Add(channelInfo.m_Id, channelInfo);
                }
                else
                {
                    Debug.LogError("error:" + channelInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(popularizeName);
        TextAsset popularizeAsset = (TextAsset)Resources.Load("TxtObjects/" + popularizeName, typeof(TextAsset));
        if (popularizeAsset != null)
        {
            _popularize = CsvImporter.Parser<BasePopularizeTemplate>(popularizeAsset.bytes);
            foreach (var popularizeInfo in _popularize)
            {
                // Popularize rows, like judges, are keyed by m_lv, so only the first row per level
                // is reachable through the dictionary.
                if (!popularize.ContainsKey(popularizeInfo.m_lv))
                {
                    popularize.Add(popularizeInfo.m_lv, popularizeInfo);
                }
                else
                {
                    Debug.LogError("error:" + popularizeInfo.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("popularizeAsset为空");
        }
        Debug.Log(engineName);
        TextAsset engineAsset = (TextAsset)Resources.Load("TxtObjects/" + engineName, typeof(TextAsset));
        if (engineAsset != null)
        {
            _engine = CsvImporter.Parser<BaseEngineTemplate>(engineAsset.bytes);
            foreach (var engineInfo in _engine)
            {
                // Engine rows are indexed by m_Id.
                if (!engine.ContainsKey(engineInfo.m_Id))
                {
                    engine.Add(engineInfo.m_Id, engineInfo);
                }
                else
                {
                    Debug.LogError("error:" + engineInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(LvUpName);
        TextAsset lvupAsset = (TextAsset)Resources.Load("TxtObjects/" + LvUpName, typeof(TextAsset));
        if (lvupAsset != null)
        {
            _lvup = CsvImporter.Parser<BaseLvUpTemplate>(lvupAsset.bytes);
            foreach (var lvUpInfo in _lvup)
            {
                // The level-up table is also keyed by m_lv. A caller looks up a level number and
                // gets the first row parsed for it.
                if (!lvup.ContainsKey(lvUpInfo.m_lv))
                {
                    lvup.Add(lvUpInfo.m_lv, lvUpInfo);
                }
                else
                {
                    Debug.LogError("error:" + lvUpInfo.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(incidentName);
        TextAsset incidentAsset = (TextAsset)Resources.Load("TxtObjects/" + incidentName, typeof(TextAsset));
        if (incidentAsset != null)
        {
            _incident = CsvImporter.Parser<BaseIncidentTemplate>(incidentAsset.bytes);
            foreach (var incidentInfo in _incident)
            {
                // Incident rows are indexed by m_Id.
                if (!incident.ContainsKey(incidentInfo.m_Id))
                {
                    incident.Add(incidentInfo.m_Id, incidentInfo);
                }
                else
                {
                    Debug.LogError("error:" + incidentInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }

        Debug.Log(nameName);
        TextAsset nameAsset = (TextAsset)Resources.Load("TxtObjects/" + nameName, typeof(TextAsset));
        if (nameAsset != null)
        {
            _name = CsvImporter.Parser<BaseNameTemplate>(nameAsset.bytes);
            foreach (var nameInfo in _name)
            {
                // This uses the name dictionary declared in this class, not the inherited object
                // name.
                if (!name.ContainsKey(nameInfo.m_Id))
                {
                    name.Add(nameInfo.m_Id, nameInfo);
                }
                else
                {
                    Debug.LogError("error:" + nameInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("name为空");
        }

        Debug.Log(taskName);
        TextAsset taskAsset = (TextAsset)Resources.Load("TxtObjects/" + taskName, typeof(TextAsset));
        if (taskAsset != null)
        {
            _task = CsvImporter.Parser<BaseTaskTemplate>(taskAsset.bytes);
            foreach (var taskInfo in _task)
            {
                // Task rows are indexed by m_Id into task.
                if (!task.ContainsKey(taskInfo.m_Id))
                {
                    task.Add(taskInfo.m_Id, taskInfo);
                }
                else
                {
                    Debug.LogError("error:" + taskInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("task为空");
        }

        Debug.Log(actTaskName);
        TextAsset actTaskAsset = (TextAsset)Resources.Load("TxtObjects/" + actTaskName, typeof(TextAsset));
        if (actTaskAsset != null)
        {
            _actTask = CsvImporter.Parser<BaseActTaskTemplate>(actTaskAsset.bytes);
            foreach (var taskInfo in _actTask)
            {
                // The activity task table reuses the variable name taskInfo but fills actTask, a
                // separate dictionary from task, so equal ids in the two tables do not collide.
                if (!actTask.ContainsKey(taskInfo.m_Id))
                {
                    actTask.Add(taskInfo.m_Id, taskInfo);
                }
                else
                {
                    Debug.LogError("error:" + taskInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("actTask为空");
        }

        Debug.Log(skillName);
        TextAsset skillAsset = (TextAsset)Resources.Load("TxtObjects/" + skillName, typeof(TextAsset));
        if (skillAsset != null)
        {
            _skill = CsvImporter.Parser<BaseSkillTemplate>(skillAsset.bytes);
            foreach (var skillInfo in _skill)
            {
                // Skill rows are indexed by m_Id. The pvp skill table further down goes into its
                // own pvpskill dictionary.
                if (!skill.ContainsKey(skillInfo.m_Id))
                {
                    skill.Add(skillInfo.m_Id, skillInfo);
                }
                else
                {
                    Debug.LogError("error:" + skillInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("skill为空");
        }

        Debug.Log(achieveName);
        TextAsset achieveAsset = (TextAsset)Resources.Load("TxtObjects/" + achieveName, typeof(TextAsset));
        if (achieveAsset != null)
        {
            _achieve = CsvImporter.Parser<BaseAchieveTemplate>(achieveAsset.bytes);
            foreach (var achieveInfo in _achieve)
            {
                // Achievement rows, loaded from base_achievement, are indexed by m_Id.
                if (!achieve.ContainsKey(achieveInfo.m_Id))
                {
                    achieve.Add(achieveInfo.m_Id, achieveInfo);
                }
                else
                {
                    Debug.LogError("error:" + achieveInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("achievek为空");
        }

        Debug.Log(rankName);
        TextAsset rankAsset = (TextAsset)Resources.Load("TxtObjects/" + rankName, typeof(TextAsset));
        if (rankAsset != null)
        {
            _rank = CsvImporter.Parser<BaseRankTemplate>(rankAsset.bytes);
            foreach (var rankInfo in _rank)
            {
                // The rank rows use the m_id column as their key, and duplicates are reported by
                // that value.
                if (!rank.ContainsKey(rankInfo.m_id))
                {
                    rank.Add(rankInfo.m_id, rankInfo);
                }
                else
                {
                    Debug.LogError("error:" + rankInfo.m_id);
                }
            }
        }
        else
        {
            Debug.LogError("rank为空");
        }

        Debug.Log(talkName);
        TextAsset talkAsset = (TextAsset)Resources.Load("TxtObjects/" + talkName, typeof(TextAsset));
        if (talkAsset != null)
        {
            _talk = CsvImporter.Parser<BaseTalkTemplate>(talkAsset.bytes);
            foreach (var talkInfo in _talk)
            {
                // Talk rows are indexed by m_Id.
                if (!talk.ContainsKey(talkInfo.m_Id))
                {
                    talk.Add(talkInfo.m_Id, talkInfo);
                }
                else
                {
                    Debug.LogError("error:" + talkInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("talkName为空");
        }

        Debug.Log(storyName);
        TextAsset storyAsset = (TextAsset)Resources.Load("TxtObjects/" + storyName, typeof(TextAsset));
        if (storyAsset != null)
        {
            _story = CsvImporter.Parser<BaseStoryTemplate>(storyAsset.bytes);
            foreach (var storyInfo in _story)
            {
                // Story rows are indexed by m_Id; the _story array keeps them in file order for
                // any caller that needs the sequence.
                if (!story.ContainsKey(storyInfo.m_Id))
                {
                    story.Add(storyInfo.m_Id, storyInfo);
                }
                else
                {
                    Debug.LogError("error:" + storyInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("story为空");
        }

        Debug.Log(actrewardName);
        TextAsset actrewardAsset = (TextAsset)Resources.Load("TxtObjects/" + actrewardName, typeof(TextAsset));
        if (actrewardAsset != null)
        {
            _actreward = CsvImporter.Parser<BaseActrewardTemplate>(actrewardAsset.bytes);
            foreach (var actrewardInfo in _actreward)
            {
                // Activity reward rows are indexed by m_Id into actreward.
                if (!actreward.ContainsKey(actrewardInfo.m_Id))
                {
                    actreward.Add(actrewardInfo.m_Id, actrewardInfo);
                }
                else
                {
                    Debug.LogError("error:" + actrewardInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("actreward为空");
        }

        Debug.Log(teachName);
        TextAsset teachAsset = (TextAsset)Resources.Load("TxtObjects/" + teachName, typeof(TextAsset));
        if (teachAsset != null)
        {
            _teach = CsvImporter.Parser<BaseTeachTemplate>(teachAsset.bytes);
            foreach (var teachInfo in _teach)
            {
                // Teach rows are indexed by m_Id.
                if (!teach.ContainsKey(teachInfo.m_Id))
                {
                    teach.Add(teachInfo.m_Id, teachInfo);
                }
                else
                {
                    Debug.LogError("error:" + teachInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("teach为空");
        }

        Debug.Log(alternativeName);
        TextAsset alternativeAsset = (TextAsset)Resources.Load("TxtObjects/" + alternativeName, typeof(TextAsset));
        if (alternativeAsset != null)
        {
            _alternative = CsvImporter.Parser<BaseAlternativeTemplate>(alternativeAsset.bytes);
            foreach (var alternativeInfo in _alternative)
            {
                // Alternative rows are indexed by m_Id.
                if (!alternative.ContainsKey(alternativeInfo.m_Id))
                {
                    alternative.Add(alternativeInfo.m_Id, alternativeInfo);
                }
                else
                {
                    Debug.LogError("error:" + alternativeInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("alternative为空");
        }

        Debug.Log(awardName);
        TextAsset awardAsset = (TextAsset)Resources.Load("TxtObjects/" + awardName, typeof(TextAsset));
        if (awardAsset != null)
        {
            _award = CsvImporter.Parser<BaseAwardTemplate>(awardAsset.bytes);
            foreach (var awardInfo in _award)
            {
                // The award table is read from base_awards and indexed by m_Id.
                if (!award.ContainsKey(awardInfo.m_Id))
                {
                    award.Add(awardInfo.m_Id, awardInfo);
                }
                else
                {
                    Debug.LogError("error:" + awardInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("award为空");
        }

        Debug.Log(buttonName);
        TextAsset buttonAsset = (TextAsset)Resources.Load("TxtObjects/" + buttonName, typeof(TextAsset));
        if (buttonAsset != null)
        {
            _button = CsvImporter.Parser<BaseButtonTemplate>(buttonAsset.bytes);
            foreach (var buttonInfo in _button)
            {
                // Button rows are indexed by m_Id.
                if (!button.ContainsKey(buttonInfo.m_Id))
                {
                    button.Add(buttonInfo.m_Id, buttonInfo);
                }
                else
                {
                    Debug.LogError("error:" + buttonInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("button为空");
        }

        Debug.Log(outsourcingName);
        TextAsset outsourcingAsset = (TextAsset)Resources.Load("TxtObjects/" + outsourcingName, typeof(TextAsset));
        if (outsourcingAsset != null)
        {
            _outsourcing = CsvImporter.Parser<BaseOutSourcingTemplate>(outsourcingAsset.bytes);
            foreach (var outsourcingInfo in _outsourcing)
            {
                // Outsourcing rows are indexed by m_Id.
                if (!outsourcing.ContainsKey(outsourcingInfo.m_Id))
                {
                    outsourcing.Add(outsourcingInfo.m_Id, outsourcingInfo);
                }
                else
                {
                    Debug.LogError("error:" + outsourcingInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("outsourcing为空");
        }

        Debug.Log(assetbundleListName);
        // This block has no else branch, so a missing assetbundleList asset leaves assetBundle
        // empty without logging anything.
        TextAsset assetbundleAsset = (TextAsset)Resources.Load("TxtObjects/" + assetbundleListName, typeof(TextAsset));
        if (assetbundleAsset != null)
        {
            _assetBundle = CsvImporter.Parser<BaseAssetBundleTemplate>(assetbundleAsset.bytes);
            foreach (var assetInfo in _assetBundle)
            {
                // String keys compare by exact, case-sensitive value under the default comparer,
                // so names differing only in letter case become separate entries.
                if (!assetBundle.ContainsKey(assetInfo.m_name))
                {
                    assetBundle.Add(assetInfo.m_name, assetInfo);
                }
                else
                {
                    Debug.LogError("error.." + assetInfo.m_name);
                }
            }
        }
        Debug.Log(invitationName);
        TextAsset invitationAsset = (TextAsset)Resources.Load("TxtObjects/" + invitationName, typeof(TextAsset));
        if (invitationAsset != null)
        {
            _invitation = CsvImporter.Parser<BaseInvitationTemplate>(invitationAsset.bytes);
            foreach (var invitationInfo in _invitation)
            {
                if (!invitation.ContainsKey(invitationInfo.m_Id))
                {
                    invitation.Add(invitationInfo.m_Id, invitationInfo);
                }
                else
                {
                    Debug.LogError("error:" + invitationInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("invitation为空");
        }

        Debug.Log(mailName);
        TextAsset mailAsset = (TextAsset)Resources.Load("TxtObjects/" + mailName, typeof(TextAsset));
        if (mailAsset != null)
        {
            // Unlike the other tables, the mail list is reset before parsing, so repeated loads do
            // not pile up old mail rows. The mail dictionary is not reset, however.
            if (mailList == null)
                mailList = new List<BaseMailTemplate>();
            mailList.Clear();
            // The array is parsed after the clear. If the parse throws, mailList stays empty
            // rather than keeping its earlier rows.
            BaseMailTemplate[] mailRows = CsvImporter.Parser<BaseMailTemplate>(mailAsset.bytes);
            foreach (var mailInfo in mailRows)
            {
                if (!mail.ContainsKey(mailInfo.m_Id))
                {
                    mail.Add(mailInfo.m_Id, mailInfo);
                }
                else
                {
                    Debug.LogError("error:" + mailInfo.m_Id);
                }
                // This Add sits outside the if/else, so every parsed row reaches mailList,
                // including rows whose id was already in mail.
                mailList.Add(mailInfo);
            }
        }
        else
        {
            Debug.LogError("invitation为空");
        }

        Debug.Log(shareName);
        TextAsset shareAsset = (TextAsset)Resources.Load("TxtObjects/" + shareName, typeof(TextAsset));
        if (shareAsset != null)
        {
            // The share rows are only parsed and stored; no keyed lookup is built.
            _share = CsvImporter.Parser<BaseShareTemplate>(shareAsset.bytes);
        }
        else
        {
            Debug.LogError("share为空");
        }
        // From here on, blocks do not log the table name before loading; only errors are logged.
        TextAsset explainAsset = (TextAsset)Resources.Load("TxtObjects/" + explainName, typeof(TextAsset));
        if (explainAsset != null)
        {
            BaseFunctionExplainTemplate[] explainList = CsvImporter.Parser<BaseFunctionExplainTemplate>(explainAsset.bytes);
            foreach (var explain in explainList)
            {
                // The explain rows are keyed by m_ExplainId, and a repeated explain id is logged
                // by that value.
                if (!functionExplain.ContainsKey(explain.m_ExplainId))
                {
                    functionExplain.Add(explain.m_ExplainId, explain);
                }
                else
                {
                    Debug.LogError("error:" + explain.m_ExplainId);
                }
            }
        }
        else
        {
            Debug.LogError("explainAsset为空");
        }
        TextAsset pvpskillAsset = (TextAsset)Resources.Load("TxtObjects/" + pvpskillName, typeof(TextAsset));
        if (pvpskillAsset != null)
        {
            // PvP skill rows go into _pvpskill and are indexed by m_Id.
            _pvpskill = CsvImporter.Parser<BasePvpSkillTemplate>(pvpskillAsset.bytes);
            foreach (var pvpskillInfo in _pvpskill)
            {
                if (!pvpskill.ContainsKey(pvpskillInfo.m_Id))
                {
                    pvpskill.Add(pvpskillInfo.m_Id, pvpskillInfo);
                }
                else
                {
                    Debug.LogError("error:" + pvpskillInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("pvpskill为空");
        }
        TextAsset pvpAwardAsset = (TextAsset)Resources.Load("TxtObjects/" + pvpAwardName, typeof(TextAsset));
        if (pvpAwardAsset != null)
        {
            // PvP award rows are indexed by m_Id.
            _pvpAward = CsvImporter.Parser<BasePvpAwardTemplate>(pvpAwardAsset.bytes);
            foreach (var pvpAwardInfo in _pvpAward)
            {
                if (!pvpAward.ContainsKey(pvpAwardInfo.m_Id))
                {
                    pvpAward.Add(pvpAwardInfo.m_Id, pvpAwardInfo);
                }
                else
                {
                    Debug.LogError("error:" + pvpAwardInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("pvpskill为空");
        }
        // The welfare table is read from base_onlineawards and indexed by m_Id into welfare.
        TextAsset welfareAsset = (TextAsset)Resources.Load("TxtObjects/" + welfareName, typeof(TextAsset));
        if (welfareAsset != null)
        {
            _welfare = CsvImporter.Parser<BasewelfareTemplate>(welfareAsset.bytes);
            foreach (var welfareInfo in _welfare)
            {
                if (!welfare.ContainsKey(welfareInfo.m_Id))
                {
                    welfare.Add(welfareInfo.m_Id, welfareInfo);
                }
                else
                {
                    Debug.LogError("error:" + welfareInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("welfare为空");
        }
        TextAsset placeAsset = (TextAsset)Resources.Load("TxtObjects/" + placeName, typeof(TextAsset));
        if (placeAsset != null)
        {
            // Place rows are indexed by m_Id.
            _place = CsvImporter.Parser<BasePlaceTemplate>(placeAsset.bytes);
            foreach (var placeInfo in _place)
            {
                if (!place.ContainsKey(placeInfo.m_Id))
                {
                    place.Add(placeInfo.m_Id, placeInfo);
                }
                else
                {
                    Debug.LogError("error:" + placeInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("placeAsset为空");
        }
        TextAsset typemodelAsset = (TextAsset)Resources.Load("TxtObjects/" + typemodelName, typeof(TextAsset));
        if (typemodelAsset != null)
        {
            // Type model rows are indexed by m_Id.
            _typemodel = CsvImporter.Parser<BaseTypemodelTemplate>(typemodelAsset.bytes);
            foreach (var typemodelInfo in _typemodel)
            {
                if (!typemodel.ContainsKey(typemodelInfo.m_Id))
                {
                    typemodel.Add(typemodelInfo.m_Id, typemodelInfo);
                }
                else
                {
                    Debug.LogError("error:" + typemodelInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("typemodel为空");
        }
        TextAsset DailyrankAsset = (TextAsset)Resources.Load("TxtObjects/" + DailyrankName, typeof(TextAsset));
        if (DailyrankAsset != null)
        {
            // Daily rank rows are indexed by m_Id into dailyrank.
            _dailyrank = CsvImporter.Parser<BaseDailyrankTemplate>(DailyrankAsset.bytes);
            foreach (var DailyrankInfo in _dailyrank)
            {
                if (!dailyrank.ContainsKey(DailyrankInfo.m_Id))
                {
                    dailyrank.Add(DailyrankInfo.m_Id, DailyrankInfo);
                }
                else
                {
                    Debug.LogError("error:" + DailyrankInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("dailyrank为空");
        }
        TextAsset ItemAsset = (TextAsset)Resources.Load("TxtObjects/" + ItemName, typeof(TextAsset));
        if (ItemAsset != null)
        {
            // Item rows are stored in _Item and indexed by m_Id into item.
            _Item = CsvImporter.Parser<BaseItemTemplate>(ItemAsset.bytes);
            foreach (var ItemInfo in _Item)
            {
                if (!item.ContainsKey(ItemInfo.m_Id))
                {
                    item.Add(ItemInfo.m_Id, ItemInfo);
                }
                else
                {
                    Debug.LogError("error:" + ItemInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("Item为空");
        }
        TextAsset CopyCityAsset = (TextAsset)Resources.Load("TxtObjects/" + CopyCityName, typeof(TextAsset));
        if (CopyCityAsset != null)
        {
            _copycity = CsvImporter.Parser<BaseCopyCityTemplate>(CopyCityAsset.bytes);
            foreach (var CopyCityInfo in _copycity)
            {
                if (!copycity.ContainsKey(CopyCityInfo.m_Id))
                {
                    // The area map is updated only for a city whose id is new. A duplicate city
                    // row therefore cannot register its area, even when that area has no entry
                    // yet.
                    copycity.Add(CopyCityInfo.m_Id, CopyCityInfo);
                    // Only the first city of each area is recorded. With rows 101 and 102 both in
                    // area 1, copycity_Type keeps 101 and silently skips 102, with no error
                    // logged.
                    if (!copycity_Type.ContainsKey(CopyCityInfo.m_area))
                    {
                        copycity_Type.Add(CopyCityInfo.m_area, CopyCityInfo.m_Id);
                    }
                }
                else
                {
                    Debug.LogError("error:" + CopyCityInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("copycity为空");
        }
        // Suit loads after the city table although its field is declared earlier. No block reads
        // another table's data, so this order carries no dependency.
        TextAsset SuitAsset = (TextAsset)Resources.Load("TxtObjects/" + SuitName, typeof(TextAsset));
        if (SuitAsset != null)
        {
            _Suit = CsvImporter.Parser<BaseSuitTemplate>(SuitAsset.bytes);
            foreach (var SuitInfo in _Suit)
            {
                if (!Suit.ContainsKey(SuitInfo.m_Id))
                {
                    Suit.Add(SuitInfo.m_Id, SuitInfo);
                }
                else
                {
                    Debug.LogError("error:" + SuitInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("Suit为空");
        }
        TextAsset StageAsset = (TextAsset)Resources.Load("TxtObjects/" + StageName, typeof(TextAsset));
        if (StageAsset != null)
        {
            _stage = CsvImporter.Parser<BaseStageTemplate>(StageAsset.bytes);
            foreach (var StageInfo in _stage)
            {
                // Stage rows are keyed by m_area, not by an id. A second stage in the same area is
                // dropped from the dictionary and logged by its area value.
                if (!stage.ContainsKey(StageInfo.m_area))
                {
                    stage.Add(StageInfo.m_area, StageInfo);
                }
                else
                {
                    Debug.LogError("error:" + StageInfo.m_area);
                }
            }
        }
        else
        {
            Debug.LogError("stage为空");
        }
        TextAsset refineAsset = (TextAsset)Resources.Load("TxtObjects/" + refineName, typeof(TextAsset));
        if (refineAsset != null)
        {
            _refine = CsvImporter.Parser<BaseRefineTemplate>(refineAsset.bytes);
            foreach (var refineInfo in _refine)
            {
                // Refine rows are indexed by m_Id.
                if (!refine.ContainsKey(refineInfo.m_Id))
                {
                    refine.Add(refineInfo.m_Id, refineInfo);
                }
                else
                {
                    Debug.LogError("error:" + refineInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("refine为空");
        }
        TextAsset rewardAsset = (TextAsset)Resources.Load("TxtObjects/" + rewardName, typeof(TextAsset));
        if (rewardAsset != null)
        {
            _reward = CsvImporter.Parser<BaseRewardTemplate>(rewardAsset.bytes);
            foreach (var rewardInfo in _reward)
            {
                // Reward rows are indexed by m_Id.
                if (!reward.ContainsKey(rewardInfo.m_Id))
                {
                    reward.Add(rewardInfo.m_Id, rewardInfo);
                }
                else
                {
                    Debug.LogError("error:" + rewardInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("reward为空");
        }
        TextAsset limitAsset = (TextAsset)Resources.Load("TxtObjects/" + limitName, typeof(TextAsset));
        if (limitAsset != null)
        {
            _limit = CsvImporter.Parser<BaseLimitTemplate>(limitAsset.bytes);
            foreach (var limitInfo in _limit)
            {
                // Limit rows are indexed by m_Id.
                if (!limit.ContainsKey(limitInfo.m_Id))
                {
                    limit.Add(limitInfo.m_Id, limitInfo);
                }
                else
                {
                    Debug.LogError("error:" + limitInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("limit为空");
        }
        TextAsset markAsset = (TextAsset)Resources.Load("TxtObjects/" + markName, typeof(TextAsset));
        if (markAsset != null)
        {
            _mark = CsvImporter.Parser<BaseMarkTemplate>(markAsset.bytes);
            foreach (var markInfo in _mark)
            {
                // Mark rows are indexed by m_Id.
                if (!mark.ContainsKey(markInfo.m_Id))
                {
                    mark.Add(markInfo.m_Id, markInfo);
                }
                else
                {
                    Debug.LogError("error:" + markInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("mark为空");
        }
        TextAsset vipAsset = (TextAsset)Resources.Load("TxtObjects/" + vipName, typeof(TextAsset));
        if (vipAsset != null)
        {
            // VIP rows are parsed last. If an earlier block throws, this table is never loaded.
            _vip = CsvImporter.Parser<BaseVipTemplate>(vipAsset.bytes);
            foreach (var vipInfo in _vip)
            {
                // VIP rows are indexed by m_Id, with the same first-row-wins rule as the other
                // tables.
                if (!vip.ContainsKey(vipInfo.m_Id))
                {
                    vip.Add(vipInfo.m_Id, vipInfo);
                }
                else
                {
                    Debug.LogError("error:" + vipInfo.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("mark为空");
        }
    }
   /// <summary>
   /// The body is empty, so calling this method has no effect.
   /// </summary>
   public void LoginAfterDeafAsset() {
   }
}
