# Package marker of an app's ibot_robot folder (flows, package.py).
