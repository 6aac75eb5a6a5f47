/// <summary>
/// One row of the mission table (Resources/missionsData).
/// </summary>
public class missionsData
{
    public int ID;
    public int task_type;
    public string mission_icon;
    public string comm_award;
    public string complete_condition;
    public string task_name_eng;
}
