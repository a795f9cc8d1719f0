    if args is not None:
{outputsValue}        pass
    return args