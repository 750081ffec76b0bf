<html><head><title>MSDN webcasts</title></head><body><form>
<input type="checkbox" id="AllHeadlinesCheckBox" name="AllHeadlinesCheckBox"> All headlines
<a href="http://www.microsoft.com/china/msdn/events/webcasts/shared/webcast/episode.aspx?newsid=1001">Episode 1001</a>
</form></body></html>
