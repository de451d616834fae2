using System;

/// <summary>
/// One mission step: reach count of the given type.
/// </summary>
[Serializable]
public class Task
{
    public TaskType type;

    public int count;

    public int progress;

    public Task(TaskType type, int count)
    {
        this.type = type;
        this.count = count;
    }

    /// <summary>
    /// Counts n when the type is this task's own. A finished task moves the mission to the next.
    /// </summary>
    public bool SetProgress(TaskType type, int n)
    {
        if (type != this.type)
        {
            return false;
        }
        this.progress += n;
        this.Activate();
        if (this.progress >= this.count)
        {
            Mission.Instance.currentTask++;
            Mission.Instance.NextTask();
        }
        return true;
    }

    public void Activate()
    {
        MissionManager.Instance.SetProgress(this.type + " " + this.count, this.progress + "/" + this.count);
    }

    public void ResetProgress()
    {
        this.progress = 0;
    }
}
