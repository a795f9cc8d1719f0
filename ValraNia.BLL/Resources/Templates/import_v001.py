import ibot_interpreter as ibot
from ibot_robot.package import variables
